/*
 * Builds and drives the in-game HUD: level number, score, diamond total, and two skill buttons, a
 * super-bullet button (cd) and a slowdown button (cooldown). Each skill's charge count is stored
 * in PlayerPrefs under "superBulletNumber" and "coolDownNumb". Run-time state is shared with other
 * classes through static GameManager fields such as isCdFull, isCoolDownCDFull and coolDownSpeed.
 * Awake looks up the widgets, so Start and the public methods depend on it having run first.
 * Tapping a skill button that is not in its charged state opens the "dj_mfzs" ad. cdFull and
 * coolDownCdfull add charges, and Update drives the timed slowdown through runCoolDownCdfull.
 */
using DW;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    private GComponent mainCom;
    private GComponent cd;
    private GImage img_Jia;
    private GImage coolDownMask;

    private GComponent btn_close;
    private GList list;
    private GTextField tex_destroyNum;
    private GTextField tex_diamondNum;

    /// <summary>
    /// cdFull and Start move it to y 0 when a super bullet is available, and it is set to y 78 when
    /// the last one is used.
    /// </summary>
    public GImage mask;
    private GComponent img_jia;

    private GComponent backGround;

    private GTextField Tex_levelNum;

    private GComponent CDBackGround;

    public bool isCdReadey;

    private GComponent coolDownCom;
    /// <summary>
    /// Looked up by the same child name "mask" as coolDownMask, so both fields refer to one image;
    /// hiding either one hides the countdown fill.
    /// </summary>
    private GImage _mask0;
    private float coolDownTime;   //coolDownCom上的时间

    private GImage coolDownJia;
    private GImage img_notFullcd;   //cd技能前
    private GImage img_fullcd;  //cd技能后
    int maskFulledNum = 81;

    /// <summary>
    /// Set in Awake; GetGiftUI, LevelsUI and MainUI_FallBall reach the HUD through it.
    /// </summary>
    public static GameUI _Instance;

    private GImage img_CoolDownhongdian;
    private GTextField tex_coolDownNum;

    private GImage img_CDhongdian;
    private GTextField tex_superBulletNum;
    

    void Awake()
    {
        _Instance = this;
        // Sets a 640 by 1136 design resolution, and the size relation below keeps the component
        // full screen when the root is resized.
        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");

        mainCom = UIPackage.CreateObject("MainView", "GameUI").asCom;

        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);
        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        Tex_levelNum = mainCom.GetChild("Tex_levelNum").asTextField;

        tex_destroyNum = mainCom.GetChild("tex_destroyNum").asTextField;
        tex_diamondNum = mainCom.GetChild("tex_diamondNum").asTextField;

        cd = mainCom.GetChild("cd").asCom;
        cd.onTouchBegin.Add(btnCdOnClick);
        img_Jia = cd.GetChild("img_jia").asImage;
        img_Jia.visible = false;

        backGround = mainCom.GetChild("backGround").asCom;


        // While a finger is down on the background, GameManager.cdNotfullbtn is true; touch end
        // clears it.
        backGroundOnEvent();

        CDBackGround = cd.GetChild("CDBackGround").asCom;
        mask = CDBackGround.GetChild("mask").asImage;

        showDiamondNum();

        //提示剩余CD id
        img_CDhongdian = cd.GetChild("img_CDhongdian").asImage;
        //显示1个技能id 现在前已经没有了 所以变量名不副实了
        tex_superBulletNum = cd.GetChild("tex_superBulletNum").asTextField;
        // The answer comes back later as a "dj_mfzs" ready event, not as a return value.
        ADManager.Instance.IsAdReady("dj_mfzs");

        coolDownCom = mainCom.GetChild("cooldown").asCom;
        //技能id
        coolDownCom.onTouchBegin.Add(coolDownComOnClick);
        coolDownMask = coolDownCom.GetChild("mask").asImage;
        // Must follow the coolDownMask lookup just above, since this hides that image.
        hidecoolDownImg();


        coolDownTime = 5;
        _mask0 = coolDownCom.GetChild("mask").asImage;
        _mask0.visible = false;
        coolDownJia = coolDownCom.GetChild("img_jia").asImage;
        coolDownJia.visible = false;
        img_notFullcd = coolDownCom.GetChild("img_notFullcd").asImage;
        img_fullcd = coolDownCom.GetChild("img_fullcd").asImage;

        img_CoolDownhongdian = coolDownCom.GetChild("img_CoolDownhongdian").asImage;
        tex_coolDownNum = coolDownCom.GetChild("tex_coolDownNum").asTextField;

        // Starts the slowdown button in its uncharged state (no badge, speed 1, isCoolDownCDFull
        // false); Start then restores the badge if a stored count exists.
        coolDownCdNotfull();
    }

    public void hidecoolDownImg()
    {
        coolDownMask.visible = false;
    }

    void Update()
    {
        // coolDownComOnClick sets this flag and resets the timer to 5; from then on,
        // runCoolDownCdfull is called every frame.
        if (GameManager.isCoolDownCDFull)
        {
            runCoolDownCdfull();
        }
    }


    void Start()
    {
        // Restores both skills from their stored counts; with zero super bullets the badge is
        // hidden, and the plus icon appears only if GameManager.isCdReadey is set.
        if (PlayerPrefs.GetInt("superBulletNumber") == 0)
        {
            hideCd();
            showjiaImg();
        }
        else
        {
            mask.y = 0;
            GameManager.isCdFull = true;
            img_Jia.visible = false;
            showsuperBulletNum();
        }

        if (PlayerPrefs.GetInt("coolDownNumb") == 0)
        {
            showjiaImg();
        }
        else
        {
            showcoolDownNum();
        }
    }


    public void showScore()
    {
        tex_destroyNum.text = "" + GameManager.score;
    }

    public void showDiamondNum()
    {
        tex_diamondNum.text = "" + PlayerPrefs.GetInt("diamondNum");
    }

    /// <summary>
    /// Adds the video reward, winTotaldiamondNum times diamondWatchVDNum, to the stored diamonds.
    /// For example, 20 × 3 = 60 on a stored 100 saves 160. showDiamondNum then replaces the reward
    /// written to the label with that new total.
    /// </summary>
    public void watchVDDiamondNum(GTextField winDiamondNum, GComponent btn_watchVideo)
    {
        btn_watchVideo.visible = false;
        tex_diamondNum.text = "" + GameManager.winTotaldiamondNum * GameManager.diamondWatchVDNum;
        PlayerPrefs.SetInt("diamondNum",
            PlayerPrefs.GetInt("diamondNum") + GameManager.winTotaldiamondNum * GameManager.diamondWatchVDNum);
        showDiamondNum();
    }

    public void backGroundOnEvent()
    {
        backGround.onTouchBegin.Add(backGroundOnTouchBegin);
        backGround.onTouchEnd.Add(backGroundOnTouchEnd);
    }

    public void backGroundOnTouchBegin()
    {
        GameManager.cdNotfullbtn = true;
    }

    public void backGroundOnTouchEnd()
    {
        GameManager.cdNotfullbtn = false;
    }

    /// <summary>
    /// Plus icons mark an empty skill as obtainable; each is shown only when GameManager.isCdReadey
    /// is true and that skill's stored count is zero.
    /// </summary>
    public void showjiaImg()
    {
        if (GameManager.isCdReadey)
        {
            if (PlayerPrefs.GetInt("superBulletNumber") == 0)
            {
                img_Jia.visible = true;
            }

            if (PlayerPrefs.GetInt("coolDownNumb") == 0)
            {
                coolDownJia.visible = true;
            }
        }
    }

    /// <summary>
    /// Grants one super-bullet charge: marks the button full, hides its plus icon, plays "FullCd"
    /// if a SoundManager exists, increments the stored count and refreshes the badge. GetGiftUI
    /// calls it for outcome 0.
    /// </summary>
    public void cdFull()
    {
        Debug.Log("cdFullcdFullcdFullcdFullcdFull");
        mask.y = 0;
        GameManager.isCdFull = true;
        img_Jia.visible = false;
        if (SoundManager._soundManager)
        {
            SoundManager._soundManager.play("FullCd"); //FullCd
        }

        PlayerPrefs.SetInt("superBulletNumber", PlayerPrefs.GetInt("superBulletNumber") + 1);
        showsuperBulletNum();
    }

    /// <summary>
    /// Shows the badge even for a count of zero; callers hide it through hideCd when the count runs
    /// out.
    /// </summary>
    public void showsuperBulletNum()
    {
        int num = PlayerPrefs.GetInt("superBulletNumber");
        img_CDhongdian.visible = true;
        tex_superBulletNum.visible = true;
        tex_superBulletNum.text = num.ToString();
    }

    /// <summary>
    /// Unlike the super-bullet badge, this hides the red dot and number at zero, but it still
    /// leaves img_fullcd visible.
    /// </summary>
    public void showcoolDownNum()
    {
        int num = PlayerPrefs.GetInt("coolDownNumb");
        img_fullcd.visible = true;
        if (num == 0)
        {
            img_CoolDownhongdian.visible = false;
            tex_coolDownNum.visible = false;
        }
        else
        {
            img_CoolDownhongdian.visible = true;
            tex_coolDownNum.visible = true;
            tex_coolDownNum.text = num.ToString();
        }
    }

    /// <summary>
    /// Runs each frame while the slowdown is active. coolDownTime counts down from 5 seconds; the mask
    /// shrinks with fillAmount = coolDownTime / 5, e.g. 2.5 s left gives 0.5. Game speed stays at 0.2
    /// until the timer passes -0.1, then returns to 1.
    /// </summary>
    public void runCoolDownCdfull()
    {
        if (coolDownJia.visible)
        {
            coolDownJia.visible = false;
        }

        img_fullcd.visible = true;
        _mask0.visible = true;
        coolDownTime -= Time.deltaTime;
        if (coolDownTime < -0.1f)
        {
            // If no charges are left when the timer expires, the button returns to its uncharged
            // state and the flag is cleared, which stops Update from calling this. If charges are
            // left, the flag stays true, so each later frame lands in this branch again, holding
            // speed at 1 and the fill hidden.
            if (PlayerPrefs.GetInt("coolDownNumb") == 0)
            {
                coolDownCdNotfull();
                showjiaImg();
                GameManager.isCoolDownCDFull = false;
            }
            else if (PlayerPrefs.GetInt("coolDownNumb") != 0)
            {
                GameManager.isCoolDownCDFull = true;
            }

            GameManager.coolDownSpeed = 1;
            _mask0.visible = false;
        }
        else
        {
            // Same as coolDownTime / 5 after simplifying.
            _mask0.fillAmount = 1 - (5 - coolDownTime) / 5;
            GameManager.coolDownSpeed = 0.2f;
        }
    }

    /// <summary>
    /// Grants one slowdown charge for GetGiftUI outcome 1: hides the plus icon and fill, shows the
    /// charged icon, increments "coolDownNumb" and refreshes the badge.
    /// </summary>
    public void coolDownCdfull()
    {
        if (coolDownJia.visible)
        {
            coolDownJia.visible = false;
        }

        _mask0.visible = false;
        img_fullcd.visible = true;
        PlayerPrefs.SetInt("coolDownNumb", PlayerPrefs.GetInt("coolDownNumb") + 1);
        showcoolDownNum();
    }

    /// <summary>
    /// coolDownSpeed is also reset to 1 here, so leaving the charged state ends any running
    /// slowdown.
    /// </summary>
    public void coolDownCdNotfull()
    {
        img_CoolDownhongdian.visible = false;
        tex_coolDownNum.visible = false;
        GameManager.coolDownSpeed = 1;
        img_fullcd.visible = false;
        GameManager.isCoolDownCDFull = false;
    }

    /// <summary>
    /// Fires only when a charge is held, the game has started and the player is not moving. If a
    /// charge is held but either other check fails, the tap does nothing.
    /// </summary>
    public void btnCdOnClick()
    {
        if (GameManager.isCdFull && GameManager._gameManager.GameStarted && !PlayerController._instance.IsMoving)
        {
            GameManager.updateFlag = true;
            if (SoundManager._soundManager)
            {
                SoundManager._soundManager.play("BulletFire"); //BulletFire
            }

            PlayerController._instance.CreateBullet();

            // Branches on the badge text rather than the stored count. "1" means this shot uses
            // the last charge, so the count drops to 0, the button leaves the full state and the
            // plus icon may return.
            if (tex_superBulletNum.text == "1")
            {
                PlayerPrefs.SetInt("superBulletNumber", PlayerPrefs.GetInt("superBulletNumber") - 1);
                if (GameManager.isCdReadey == true)
                {
                    img_Jia.visible = true;
                }

                hideCd();
                mask.y = 78;
            }
            else if (tex_superBulletNum.text != "1")
            {
                PlayerPrefs.SetInt("superBulletNumber", PlayerPrefs.GetInt("superBulletNumber") - 1);
                GameManager.isCdFull = true;
                showsuperBulletNum();
            }

            // Every shot sets coolDownSpeed to 0.2, the same value runCoolDownCdfull uses while
            // the slowdown runs.
            GameManager.coolDownSpeed = 0.2f;
        }
        else if (!GameManager.isCdFull)
        {
            ADManager.Instance.OpenAd("dj_mfzs");
            if (SoundManager._soundManager)
            {
                SoundManager._soundManager.stop("BG");
            }
            // CDTYPE 0 records that the ad was opened from the super-bullet button;
            // coolDownComOnClick sets 1.
            GameManager.CDTYPE = 0;
        }
    }

    public void coolDownComOnClick()
    {
        Debug.Log("kkkcoolDownComOnClick");
        Debug.Log("kkkimg_fullcd.visible" + img_fullcd.visible);
        Debug.Log("kkkkk!_mask0.visible" + _mask0.visible);
        Debug.Log("kkkkPlayerPrefs.GetInt" + PlayerPrefs.GetInt("coolDownNumb"));
        // A visible charged icon with no fill showing means a charge is ready and no slowdown is
        // running. The tap restarts the 5-second timer and spends one charge; going from 1 to 0
        // makes showcoolDownNum hide the badge.
        if (img_fullcd.visible && !_mask0.visible && PlayerPrefs.GetInt("coolDownNumb") >= 0)
        {
            Debug.Log("kkkkkkkk1111111");
            GameManager.isCoolDownCDFull = true;
            coolDownTime = 5;

            PlayerPrefs.SetInt("coolDownNumb", PlayerPrefs.GetInt("coolDownNumb") - 1);
            showcoolDownNum();
        }
        else if (!img_fullcd.visible)
        {
            Debug.Log("kkkkkkkk333333333333333333");
            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");

            GameManager.CDTYPE = 1;
        }
    }

    public void showCd()
    {
        GameManager.isCdFull = true;
        GameManager.isSuperBullet = false;
    }

    public void hideCd()
    {
        GameManager.isCdFull = false;

        img_CDhongdian.visible = false;
        tex_superBulletNum.visible = false;
    }


    /// <summary>
    /// Also hides coolDownMask, the same image as _mask0, so any fill left on screen is cleared
    /// when the HUD reopens.
    /// </summary>
    public void show()
    {
        mainCom.visible = true;
        ADManager.Instance.OpenAd("banner");
        GameManager.isGameUI = true;
        hidecoolDownImg();
    }

    public void hide()
    {
        mainCom.visible = false;
    }

    public void dispose()
    {
        mainCom.Dispose();
    }

    /// <summary>
    /// Shows the HUD first, then fills in the level text and the current score.
    /// </summary>
    public void showTexLevel(string level)
    {
        show();
        Debug.Log(level);
        Tex_levelNum.text = level;
        showScore();
    }
}
