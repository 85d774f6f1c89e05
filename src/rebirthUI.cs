/*
 * Revive prompt with a ten-step countdown. While the static runFlag is true, Update counts frames;
 * every 60 frames it lowers the count, plays "Revive" and updates the label, and at zero it
 * switches to the fail screen. Both exits, the timeout and the revive button, reset countDown to
 * 10, frameCount to 0 and runFlag to false, so the next showing starts fresh.
 */
using DW;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class rebirthUI : MonoBehaviour
{
    private GComponent mainCom;
    private GComponent btn_nextLevel;
    private GComponent btn_home;
    private GComponent btn_skin;
    private GComponent btn_rebirth;
    private GTextField tex_countdown;
    private GImage img_rebirthCircle;
    private GImage img_love;
    public int countDown = 10;

    private Transition tran;

    int frameCount;

    public static bool runFlag;

    public static rebirthUI _Instance;

    void Awake()
    {
        _Instance = this;

        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");

        mainCom = UIPackage.CreateObject("MainView", "rebirthUI").asCom;

        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);
        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        btn_skin = mainCom.GetChild("btn_skin").asCom;
        btn_skin.onClick.Add(skinOnClick);

        btn_rebirth = mainCom.GetChild("btn_rebirth").asCom;
        btn_rebirth.onClick.Add(btn_rebirthOnClick);

        tex_countdown = mainCom.GetChild("tex_countdown").asTextField;

        img_rebirthCircle = mainCom.GetChild("img_rebirthCircle").asImage;

        tran = mainCom.GetTransition("t0");
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!runFlag)
            return;
        frameCount++;
        // The tick is counted in frames, not seconds: at 60 fps one step lasts one second and at
        // 30 fps two seconds, so ten steps take 600 frames.
        if (frameCount % 60 == 0)
        {
            countDown--;
            SoundManager._soundManager.play("Revive");
            tex_countdown.text = countDown.ToString();
        }

        if (countDown <= 0)
        {
            skinOnClick();
            runFlag = false;
        }
    }


    public void play()
    {
        // Plays transition t0 with no delay; a times value of -1 repeats it without end.
        tran.Play(-1, 0, null);
    }

    /// <summary>
    /// Shows the starting count but leaves runFlag as it is, so the countdown only moves once
    /// runFlag is set true. Also marks the game as stopped.
    /// </summary>
    public void show()
    {
        GameManager.cdNotfullbtn = false;
        tex_countdown.text = countDown.ToString();
        mainCom.visible = true;
        ADManager.Instance.OpenAd("banner");
        GameManager._gameManager.GameStarted = false;
        GameManager.isGameUI = false;
    }

    public void hide()
    {
        mainCom.visible = false;
    }

    public void dispose()
    {
        mainCom.Dispose();
    }


    void skinOnClick()
    {
        hide();

        FailUI_FallBall._Instance.show();
        countDown = 10;
        frameCount = 0;
        runFlag = false;
    }

    void btn_rebirthOnClick()
    {
        // Opens the "level_fail_mfzs" ad and sets the game running again with isEnterStop cleared,
        // before hiding the prompt.
        ADManager.Instance.OpenAd("level_fail_mfzs");
        GameManager.isEnterStop = false;
        GameManager._gameManager.GameStarted = true;

        SoundManager._soundManager.stop("BG");
        hide();
        countDown = 10;
        frameCount = 0;
        runFlag = false;
    }
}
