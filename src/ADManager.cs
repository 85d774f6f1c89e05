/*
 * Routes the game's requests for ads, vibration, analytics events, payments, gift codes and
 * several SDK pages. Each request goes to AndroidManager on Android or to IOSManager on iPhone. On
 * other platforms nothing is forwarded, and only the ad calls leave a log line. Awake keeps one
 * instance across scene loads, and other scripts reach it through Instance. AdCheckCallBack and
 * VideoCallBack take '#'-separated result strings and turn them into events on EventManager. A
 * caller therefore opens or checks an ad by name and then listens for that name plus a suffix.
 */
using UnityEngine;
using DW;
///<summary>
///所有的安卓ysdk方法
///</summary>
public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Guards against a second ADManager surviving a scene reload; only the first instance is kept
    /// and marked DontDestroyOnLoad.
    /// </summary>
    private static bool isExist = false;
    /// <summary>
    /// The first ADManager to wake claims the static slots and survives scene changes. Any later
    /// copy, such as one placed in a reloaded scene, destroys its own GameObject, so calls keep
    /// reaching the first instance.
    /// </summary>
    private void Awake()
    {
        if (!isExist)
        {
            DontDestroyOnLoad(this.gameObject);
            isExist = true;
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    /// <summary>
    /// Clears the static slots without destroying any GameObject, so the next ADManager whose Awake
    /// runs becomes the kept instance.
    /// </summary>
    public static void Dispose()
    {
        isExist = false;
        _instance = null;
    }

    private static ADManager _instance = null;
    /// <summary>
    /// Returns the instance stored by Awake, which is the object that survives scene loads.
    /// </summary>
    public static ADManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADManager();
            }
            return _instance;
        }
    }

    void Start()
    {
        // Only Android gets an SDK initialization call here; on iPhone, Start does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.Init();
        }

    }
    //---------------------------------------------------广告-------------------------------------------------------------------------------
    //检查广告缓存状态的回调
    public void AdCheckCallBack(string param)
    {
        // The parameter is a cache flag and an ad name joined by '#'. A string without '#' makes
        // the index access throw, and a non-integer first part makes int.Parse throw.
        string[] paramArray = param.Split('#');
        int adCache = int.Parse(paramArray[0]);
        string adName = paramArray[1];

        Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
        Debug.Log(param);
        // Example: "1#banner" dispatches "banner_ready_success". Any flag other than 1, such as
        // "0#banner", dispatches "banner_ready_fail".
        EventManager.GetInstance.DispatchEvent(adName + (adCache == 1 ? "_ready_success" : "_ready_fail"));
    }
    //视频广告关闭的回调
    public void VideoCallBack(string param)
    {
        // Uses the same '#'-separated format as AdCheckCallBack, but the flag reports how a video
        // ad ended.
        string[] paramArray = param.Split('#');
        int adCache = int.Parse(paramArray[0]);
        string adName = paramArray[1];
        Debug.Log("ADManager:id=" + adCache + "  name=" + adName);
        // Example: "1#dj_mfzs" dispatches "dj_mfzs_video_success", and any other flag dispatches
        // "dj_mfzs_video_fail".
        EventManager.GetInstance.DispatchEvent(adName + (adCache == 1 ? "_video_success" : "_video_fail"));
    }
    //---------------------------------------------------插屏广告-------------------------------------------------------------------------------

    #region  插屏广告
    public void OpenAd(string adName)//打开插屏广告
    {
        // Every wrapper below uses this dispatch: Android is checked first, then iPhone, and in
        // the editor or on any other platform no SDK call is made.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenAd(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenAd(adName);
        }

        // This line is logged on every platform, so in the editor it is the only trace of the
        // request.
        Debug.Log("ADManager:OpenAd->adName is " + adName);
    }

    public void CloseAd(string adName)//关闭插屏广告
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.CloseAd(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.CloseAd(adName);
        }
        Debug.Log("ADManager:CloseAd->adName is " + adName);
    }

    /// <summary>
    /// This method returns nothing itself. Its answer arrives later through AdCheckCallBack, as an
    /// event named after adName with a _ready_success or _ready_fail suffix.
    /// </summary>
    public void IsAdReady(string adName)//检查广告缓存，true表示由广告，可打开
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.IsAdReady(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.IsAdReady(adName);
        }
        Debug.Log("ADManager:IsAdReady->adName is " + adName);
    }

    #endregion

    //---------------------------------------------------震动-------------------------------------------------------------------------------
    #region 震动枪械
    public void ShockPhone()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.ShockPhone();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.ShockPhone();
        }
    }
    //---------------------------------------------------统计-------------------------------------------------------------------------------
    #endregion


    #region  不带lael的统计
    public void TJCustomEvent(string eventId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Sends an analytics event with no label; like the other wrappers, nothing is sent
            // outside Android and iPhone.
            AndroidManager.TJCustomEvent(eventId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.TJCustomEvent(eventId);
        }
    }
    #endregion
    #region  带label的统计

    /// <summary>
    /// The label overload maps to a differently named iOS entry point, TJCustomEvent2, while
    /// Android uses an overload with the same name.
    /// </summary>
    public void TJCustomEvent(string eventId, string label)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.TJCustomEvent(eventId, label);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.TJCustomEvent2(eventId, label);
        }
    }
    #endregion
    //---------------------------------------------------支付-------------------------------------------------------------------------------
    #region  三种支付
    /// <summary>
    /// 传入商品Id
    /// 游戏SDK根据商品Id，向服务器获取商品名字和金额然后计费。
    /// </summary>
    /// <param name="payId"></param>
    public void OrderPay(int payId)
    {
        // The three OrderPay overloads map to IOSManager.OrderPay, OrderPay2 and OrderPay3 by
        // parameter count. On Android they map to same-named overloads. None of them returns a
        // purchase result to the caller.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OrderPay(payId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OrderPay(payId);
        }
    }

    /// <summary>
    /// 传入商品Id和自定义参数
    /// 游戏SDK根据商品Id，向服务器获取商品名字和金额然后计费。
    /// </summary>
    /// <param name="payId"></param>
    /// <param name="userData"></param>
    public void OrderPay(int payId, string userData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OrderPay(payId, userData);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OrderPay2(payId, userData);
        }
    }

    /// <summary>
    /// 传入商品Id、价格和游戏自定义参数
    /// 游戏sdk根据商品Id，向服务器获取商品名字后计费。
    /// </summary>
    /// <param name="payId"></param>
    /// <param name="price"></param>
    /// <param name="userData"></param>
    public void OrderPay(int payId, int price, string userData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OrderPay(payId, price, userData);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OrderPay3(payId, price, userData);
        }
    }
    #endregion

    //---------------------------------------------------礼包和优惠-------------------------------------------------------------------------------
    #region 礼包码
    public void UseCDKey(string dhm)
    {
        // dhm is handed to the platform manager unchanged, and no outcome comes back through this
        // method.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.UseCDKey(dhm);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.UseCDKey(dhm);
        }
    }
    //获取礼包功能开关
    public int GetGiftCtrlFlagUse(int giftId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.GetGiftCtrlFlagUse(giftId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.GetGiftCtrlFlagUse(giftId);
        }
        return 0;
    }
    #endregion
    #region 活动链接

    /// <summary>
    /// OpenActivityPage, OpenActivityNotice, OpenRank and OpenUserAgreement each forward a
    /// parameterless call to the same-named method of the platform manager and return nothing.
    /// </summary>
    public void OpenActivityPage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenActivityPage();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenActivityPage();
        }
    }

    #endregion
    #region 游戏公告

    public void OpenActivityNotice()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenActivityNotice();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenActivityNotice();
        }
    }
    #endregion
    #region 排行榜页面

    public void OpenRank()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenRank();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenRank();
        }
    }
    #endregion

    public void OpenUserAgreement()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenUserAgreement();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenUserAgreement();
        }
    }

}
