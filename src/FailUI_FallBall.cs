/*
 * Drives the level-failed screen. Awake builds it from MainView and wires the retry and home
 * buttons. show resets GameManager's per-round state, opens ads, and picks one of two offer panels
 * whose video button starts the dj_mfzs ad. Retry reloads the level scene numbered by the saved
 * WinTime count, and the home button returns to the main screen.
 */
using UnityEngine;
using FairyGUI;
using UnityEngine.SceneManagement;


public class FailUI_FallBall : MonoBehaviour
{
    GComponent mainCom;

    GComponent btn_again;
    GComponent btn_home;
    GComponent superBulletPanel;
    GComponent coolDownPanel;
    Controller controller;
    GComponent btn_watchVideo;
    public static FailUI_FallBall _Instance;
    private int failConIndex;

    void Awake()
    {
        _Instance = this;
        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");
        mainCom = UIPackage.CreateObject("MainView", "FailUI").asCom;
        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);

        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        //再来一局
        btn_again = mainCom.GetChild("btn_again").asCom;
        btn_again.onClick.Add(btn_againOnClick);
        //返回首页
        btn_home = mainCom.GetChild("btn_home").asCom;
        btn_home.onClick.Add(btn_homeOnClick);
        //两个悬浮节目
        controller = mainCom.GetController("c1");



    }
    //开启界面1的时候
    public void show()
    {
        // Per-round counters and flags are reset before the screen appears, and CanRebirth is set
        // back to true.
        GameManager.itemClick = 0;
        GameManager.score = 0;
        GameManager.cdNotfullbtn = false;
        GameManager.CanRebirth = true;
        mainCom.visible = true;
        ADManager.Instance.OpenAd("banner");
        ADManager.Instance.OpenAd(PayManager.PlaqueAd);
        GameManager._gameManager.GameStarted = false;
        GameManager.isGameUI = false;
        //是否是看视频
        failConIndex = DW.MathUtil.GetRandomInt(0, 1);
        controller.selectedIndex = failConIndex;
        if (failConIndex == 0)
        {
            superBulletPanel = mainCom.GetChild("superBulletPanel").asCom;
            btn_watchVideo = superBulletPanel.GetChild("btn_doubleRecive").asCom;
        }
        else if (failConIndex == 1)
        {
            coolDownPanel = mainCom.GetChild("coolDownPanel").asCom;
            btn_watchVideo = coolDownPanel.GetChild("btn_doubleRecive").asCom;
        }

        // The video button is shown only while GameManager.isCdReadey is set.
        if (GameManager.isCdReadey)
        {
            showBtn_watchVideo();
        }
        else
        {
            hideBtn_watchVideo();
        }
        // The handler is attached here rather than in Awake because the button depends on the
        // panel picked above.
        btn_watchVideo.onClick.Add(btn_watchVideoOnclick);
    }
    public void hide()
    {
        mainCom.visible = false;
        GameManager.isEnterStop = false;

    }
    public void dispose()
    {
        mainCom.Dispose();
    }
    void btn_againOnClick()
    {
        Debug.Log("again");
        hide();
        // Treasure raises WinTime only on a win, so a loss reloads the same level; for example,
        // WinTime 3 loads the path ending in Level3.
        SceneManager.LoadScene("Game/FallBall/Game/Scenes/Level" + PlayerPrefs.GetInt("WinTime"));
    }
    void btn_homeOnClick()
    {
        //回到首页
        hide();
        // Going home also hides the in-game UI before showing the main screen, and leaves
        // GameStarted false.
        GameUI._Instance.hide();
        MainUI_FallBall._Instance.show();
        GameManager._gameManager.GameStarted = false;
    }
    //看视频
    void btn_watchVideoOnclick()
    {
        Debug.Log("kkkkbtn_watchVideoOnclick");

        // Both branches open the same ad and stop the background music. They differ only in the
        // CDTYPE value stored: 13 for the first panel and 14 for the second.
        if (failConIndex == 0)
        {
            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");
            GameManager.CDTYPE = 13;
        }
        if (failConIndex == 1)
        {
            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");
            GameManager.CDTYPE = 14;
        }
    }
    public void hideBtn_watchVideo()
    {
        btn_watchVideo.visible = false;
    }
    void showBtn_watchVideo()
    {
        btn_watchVideo.visible = true;
    }


}
