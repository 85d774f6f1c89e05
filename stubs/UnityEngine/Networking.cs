// Stand-in for Unity (UnityEngine.Networking, WWWForm): web requests done for real over HTTP with HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Fields sent as application/x-www-form-urlencoded.
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        /// <summary>
        /// Requests give up after 15 seconds here, unlike Unity, whose UnityWebRequest has no
        /// timeout by default.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        private readonly string url, method;
        private readonly HttpContent content;
        private Task task;

        private UnityWebRequest(string url, string method, HttpContent content)
        {
            // A URL that starts with a key of EngineHost.WebHosts has that prefix replaced by the
            // value, while Unity sends the URL as given.
            foreach (KeyValuePair<string, string> host in EngineHost.WebHosts)
                if (url.StartsWith(host.Key)) url = host.Value + url.Substring(host.Key.Length);
            this.url = url;
            this.method = method;
            this.content = content;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", null); }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST", new FormUrlEncodedContent(formData.fields));
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        // The request could not be made or got no answer.
        public bool isNetworkError { get; private set; }

        public string error { get; private set; }

        public bool isDone { get { return task != null && task.IsCompleted; } }

        // Starts the request; yielding the operation waits until it is done.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call reuses the first request instead of throwing, as Unity does for a
            // request that was already sent.
            task = task ?? Send();
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        private async Task Send()
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url) { Content = content })
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    downloadHandler.text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        // Blocks until the request has finished (a frame waits for the answer, so runs stay repeatable).
        internal void Finish()
        {
            if (task != null) task.Wait();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }

        public override bool isDone { get { return webRequest.isDone; } }
    }
}
