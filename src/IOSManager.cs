/*
 * Declares native iOS functions linked into the app itself ("__Internal"), a subset of the calls
 * AndroidManager makes. C functions cannot share a name, so the two- and three-argument forms are
 * numbered: TJCustomEvent2, OrderPay2 and OrderPay3. Unlike AndroidManager, nothing here checks
 * the platform before calling.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 所有的iOS原生方法
/// </summary>
public class IOSManager
{
    [DllImport("__Internal")]
    public static extern void OpenAd(string adName);
    [DllImport("__Internal")]
    public static extern void CloseAd(string adName);
    [DllImport("__Internal")]
    public static extern void IsAdReady(string adName);
    [DllImport("__Internal")]
    public static extern void ShockPhone();
    [DllImport("__Internal")]
    public static extern void TJCustomEvent(string eventId);
    [DllImport("__Internal")]
    public static extern void TJCustomEvent2(string eventId, string label);
    [DllImport("__Internal")]
    public static extern void OrderPay(int payId);
    [DllImport("__Internal")]
    public static extern void OrderPay2(int payId, string userData);
    /// <summary>
    /// Arguments map in order to the native parameters, and strings are marshalled as C strings.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void OrderPay3(int payId, int price, string userData);
    [DllImport("__Internal")]
    public static extern void UseCDKey(string dhm);
    /// <summary>
    /// This is the only function here that returns a value.
    /// </summary>
    [DllImport("__Internal")]
    public static extern int GetGiftCtrlFlagUse(int giftId);
    [DllImport("__Internal")]
    public static extern void OpenActivityPage();
    [DllImport("__Internal")]
    public static extern void OpenActivityNotice();
    [DllImport("__Internal")]
    public static extern void OpenRank();
    [DllImport("__Internal")]
    public static extern void OpenUserAgreement();
}
