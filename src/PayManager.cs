/*
 * Keeps a persistent singleton that talks to the current Android activity. Instance returns the
 * scene's PayManager or makes one. The first Awake keeps it across scene loads and caches
 * UnityPlayer.currentActivity through Init. PayCheckCallBack turns the string 1Pay_success into a
 * stored IsPay flag and an EventManager event. getDefaultFeeInfo calls the activity's Java method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PayManager : MonoBehaviour
{
    public static PayManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene's PayManager, else one on a new GameObject.
                _instance = FindObjectOfType<PayManager>();
                if (_instance == null) _instance = new GameObject("PayManager").AddComponent<PayManager>();
            }
                
            return _instance;
        }
    }
    
    private static PayManager _instance;

    private static AndroidJavaClass m_unityPlayer;
    private static AndroidJavaObject m_curActivity;
    /// <summary>
    /// Unlike ExitScript, a later instance is not destroyed here; it only skips DontDestroyOnLoad
    /// and Init.
    /// </summary>
    private static bool isExist = false;

    public static string PlaqueAd = null;
    public static int heng = 640;
    public static int shu = 1136;

    private void OnDestroy()
    {
        // Clears the cache so the next Instance access searches the scene or creates a new object.
        _instance = null;
    }

    public static void Init()
    {
        m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
    

    // Use this for initialization
    private void Awake () { 
        Debug.Log("初始化PayManager");
        if (!isExist)
        {
            DontDestroyOnLoad(gameObject);
            Init();
            isExist = true;
        }
    }
    
    //支付回调
    public void PayCheckCallBack(string param){
        Debug.Log("ADManager:PayCheckCallBack->" + param);
        // Only this exact string counts. The event is dispatched under the same name, so listeners
        // must register with 1Pay_success.
        if (param == "1Pay_success")
        {
            PlayerPrefs.SetInt("IsPay", 1);
            EventManager.GetInstance.DispatchEvent(param,null);
        }
    }

    public static bool getDefaultFeeInfo()
    {
        if (m_curActivity != null)
        {
            return m_curActivity.Call<bool>("getDefaultFeeInfo");
        }
        
        // Returns false whenever Init has not cached an activity.
        return false;
    }
}
