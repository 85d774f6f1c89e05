/*
 * Runs HTTP GETs from one persistent object. getInst makes it on first use, httpGet starts the Get
 * coroutine on it, and Get parses the body with LitJson and passes the result to the callback.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace DW
{
    /// <summary>
    /// http请求，回复按json解析后回调
    /// </summary>
    public class WebManager : MonoBehaviour
    {
        private static WebManager _inst;

        public static WebManager getInst()
        {
            if (_inst == null)
            {
                GameObject obj = new GameObject("WebManager");
                // The object is kept across scene loads so running request coroutines are not
                // stopped by a scene change.
                DontDestroyOnLoad(obj);
                _inst = obj.AddComponent<WebManager>();
            }

            return _inst;
        }

        public void httpGet(string url, HttpCallback callback)
        {
            StartCoroutine(Get(url, callback));
        }

        /// <summary>
        /// 出错时只打印日志，不回调
        /// </summary>
        public IEnumerator Get(string url, HttpCallback callback)
        {
            UnityWebRequest www = UnityWebRequest.Get(url);
            yield return www.SendWebRequest();
            // Only a failed connection counts here; a reply with an error status is still parsed.
            if (www.isNetworkError)
            {
                Debug.LogError("WebManager:httpGet error->" + url);
            }
            else
            {
                callback(JsonMapper.ToObject(www.downloadHandler.text));
            }
        }

        public delegate void HttpCallback(JsonData data);
    }
}
