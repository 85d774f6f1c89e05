/*
 * Sends form POST requests and hands each parsed JSON reply to a caller's callback. PostInGame
 * turns a string-to-object dictionary into WWWForm fields, then starts the Post coroutine on this
 * component. Post waits for the request to finish and converts the reply text into a
 * SimpleJson.JsonObject. Callers reach the component through the static Ins, which Awake sets.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GlobalAjax : MonoBehaviour
{
  
    public static GlobalAjax Ins;

    private void Awake()
    {
        // Only the first instance to wake is stored in Ins. Later instances still run, but they
        // cannot be reached through Ins.
        if (Ins == null)
        {
            Ins = this;
        }
    }

    private void testWWW()
    {
        Dictionary<string, object> dataDict = new Dictionary<string, object>();
        Ins.PostInGame(this,
            "https://api.switchservice.example/wxPowerSwitch?wbappid=YOUR_APP_ID", dataDict, CanIBindPhone);
    }
    private void CanIBindPhone(SimpleJson.JsonObject www)
    {
        Debug.Log("wwwwwwwwww");
        Debug.Log(www);
    }


    public void PostInGame(MonoBehaviour obj, string url, Dictionary<string, object> dic, PostCallback callback)
    {
        // A null dictionary is treated as empty, so the request is posted with no fields.
        if (dic == null)
        {
            dic = new Dictionary<string, object>();
        }

        WWWForm form = new WWWForm();

        // Keys and Values of one dictionary enumerate in matching order, so index k pairs each key
        // with its own value. Each value is sent as its ToString text, so a null value throws
        // here.
        string[] keys = dic.Keys.ToArray();
        object[] Values = dic.Values.ToArray();
        for (var k = 0; k < dic.Count; k++)
        {
            form.AddField(keys[k], Values[k].ToString());
        }


        // The coroutine belongs to this component, so it stops if this object is disabled or
        // destroyed before the reply arrives.
        StartCoroutine(Post(url, form, callback));
    }


    /// <summary>
    /// 游戏内post
    /// </summary>
    public IEnumerator Post(string url, WWWForm form, PostCallback callback)
    {
        UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // Both branches parse the reply text; a network error has none and gives null. The as cast
        // gives null when the reply is not a JSON object, so callbacks must handle null.
        if (www.isNetworkError)
        {
            SimpleJson.JsonObject json = string.IsNullOrEmpty(www.downloadHandler.text) ? null : SimpleJson.SimpleJson.DeserializeObject(www.downloadHandler.text) as SimpleJson.JsonObject;
            if (callback != null)
            {
                callback(json);
            }
        }
        else
        {
            if (callback != null)
            {
                string result = www.downloadHandler.text;

                Debug.LogError(string.Format("config------>{0}", result));

                SimpleJson.JsonObject json = SimpleJson.SimpleJson.DeserializeObject(result) as SimpleJson.JsonObject;

                callback(json);

            }
        }
    }


    /// <summary>
    /// Receives the parsed reply object, or null as described in Post.
    /// </summary>
    public delegate void PostCallback(SimpleJson.JsonObject www);
}
