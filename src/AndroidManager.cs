/*
 * Passes game calls to the Android activity through Unity's JNI wrappers. Init fetches
 * UnityPlayer.currentActivity once, and each public method forwards its Java method name and
 * arguments to call, or to get when it needs a result. Off Android, or before Init, the activity
 * stays null, so calls do nothing and getters return their listed defaults.
 */
using UnityEngine;

/// <summary>
/// 调用安卓宿主的方法（java方法名为本类方法名首字母小写）
/// </summary>
public class AndroidManager : MonoBehaviour
{
    /// <summary>
    /// Both are set only by Init and only on Android; call and get test m_curActivity alone.
    /// </summary>
    private static AndroidJavaClass m_unityPlayer;
    private static AndroidJavaObject m_curActivity;

    public static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// 没有安卓宿主时什么也不做
    /// </summary>
    private static void call(string method, params object[] args)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call(method, args);
        }
    }

    /// <summary>
    /// 没有安卓宿主时返回defaultValue
    /// </summary>
    private static T get<T>(T defaultValue, string method, params object[] args)
    {
        if (m_curActivity != null)
        {
            // defaultValue comes first so the Java arguments can follow as params; the Java return
            // value is converted to T.
            return m_curActivity.Call<T>(method, args);
        }
        return defaultValue;
    }

    public static void OpenAd(string adName) { call("openAd", adName); }

    public static void CloseAd(string adName) { call("closeAd", adName); }

    /// <summary>
    /// This returns nothing to C#, so no readiness answer comes back through this method.
    /// </summary>
    public static void IsAdReady(string adName) { call("isAdReady", adName); }

    public static void ShockPhone() { call("shockPhone"); }

    public static void TJCustomEvent(string eventId) { call("tjCustomEvent", eventId); }

    /// <summary>
    /// The overloads share one Java name; which Java method runs depends on the number and types of
    /// the arguments passed.
    /// </summary>
    public static void TJCustomEvent(string eventId, string label) { call("tjCustomEvent", eventId, label); }

    public static void OrderPay(int payId) { call("orderPay", payId); }

    public static void OrderPay(int payId, string userData) { call("orderPay", payId, userData); }

    public static void OrderPay(int payId, int price, string userData) { call("orderPay", payId, price, userData); }

    public static void UseCDKey(string dhm) { call("useCDKey", dhm); }

    public static void OpenActivityPage() { call("openActivityPage"); }

    public static void OpenActivityNotice() { call("openActivityNotice"); }

    public static void OpenRank() { call("openRank"); }

    public static void OpenUserAgreement() { call("openUserAgreement"); }

    public static void OpenExitGame() { call("openExitGame"); }

    public static void ApplicationExit() { call("applicationExit"); }

    public static void StartLevel(string levelName) { call("startLevel", levelName); }

    public static void FinishLevel(string levelName, string data) { call("finishLevel", levelName, data); }

    /// <summary>
    /// Unlike the others, the C# name here is already the Java name.
    /// </summary>
    public static void finishName() { call("finishName"); }

    public static void OnIconClicked(int index) { call("onIconClicked", index); }

    public static int GetGiftCtrlFlagUse(int giftId) { return get(0, "getGiftCtrlFlagUse", giftId); }

    public static bool IsSupportExit() { return get(false, "isSupportExit"); }

    public static string GetObjId() { return get("获取为空项目id", "getObjId"); }

    /// <summary>
    /// Off Android, every game from 1 to 8 is listed.
    /// </summary>
    public static string GetSceneIndex() { return get("1,2,3,4,5,6,7,8", "getSceneIndex"); }

    public static int GetIconCount() { return get(0, "getIconCount"); }

    public static string GetIconURL(int index) { return get("", "getIconURL", index); }
}
