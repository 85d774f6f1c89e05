/*
 * The win screen. Awake builds the WinUI component and wires the next-level and home buttons. show
 * picks a random reward type from 0 to 2, stores it in GameManager.winStateNum and switches
 * controller c1 to that page. It then calls getWinState, which binds the matching panel's
 * watch-video button. Clicking that button opens the "dj_mfzs" ad, stops the background sound and
 * records the reward type in GameManager.CDTYPE.
 */
using DW;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinUI : MonoBehaviour
{
    private GComponent mainCom;
    private GComponent btn_nextLevel;
    private GComponent btn_home;
    public GTextField Tex_diamondNum;

    private GComponent diamondPanel;
    private GComponent superBulletPanel;
    private GComponent coolDownPanel;

    public GComponent btn_watchVideo;


    private Controller controller;



    private GTextField Tex_nextlev;


    public static WinUI _Instance;

    public int ranNum;

    void Awake()
    {
        _Instance = this;

        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");
        mainCom = UIPackage.CreateObject("MainView", "WinUI").asCom;


        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);
        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        btn_nextLevel = mainCom.GetChild("btn_nextLevel").asCom;

        btn_nextLevel.onClick.Add(btn_nextLevelOnClick);

        btn_home = mainCom.GetChild("btn_home").asCom;
        btn_home.onClick.Add(btn_homeOnClick);


        controller = mainCom.GetController("c1");

       

    }


    public void show()
    {


        Debug.Log("kkkkWinUishow");




        // Maps the roll to a reward type: 0–29 gives 0 (diamonds), 30–64 gives 1 (super bullet)
        // and 65–100 gives 2 (cooldown). For example, a roll of 42 gives 1.
        ranNum = MathUtil.GetRandomInt(0, 100);

        if (0 <= ranNum && ranNum < 30)
        {
            ranNum = 0;
        }
        else if(30 <= ranNum && ranNum < 65)
        {
            ranNum = 1;
        }
        else if (65 <= ranNum && ranNum < 101)
        {
            ranNum = 2;
        }
       

        GameManager.winStateNum = ranNum;

        
        // The controller page index equals the reward type, so c1 needs at least three pages.
        controller.selectedIndex = GameManager.winStateNum;


        getWinState();


        // Clears the game-running flags so gameplay stops while this screen is open.
        GameManager.cdNotfullbtn = false;
        GameManager.CanRebirth = true;
        mainCom.visible = true;
        ADManager.Instance.OpenAd("banner");
        ADManager.Instance.OpenAd("game_win");
        GameManager._gameManager.GameStarted = false;
        GameManager.isGameUI = false;

       

    }




    public void getWinState()
    {

        if (GameManager.winStateNum == 0)
        {
           
            diamondPanel = mainCom.GetChild("diamondPanel").asCom;
            btn_watchVideo = diamondPanel.GetChild("btn_doubleRecive").asCom;
            showBtn_watchVideo();
            Tex_diamondNum = diamondPanel.GetChild("Tex_diamondNum").asTextField;
            // WinTime is an int, so the division already floors. Example: WinTime 23 gives
            // (2+1)*4+2 = 14, and WinTime 0 gives 6.
            var diamondNum = (Mathf.FloorToInt(PlayerPrefs.GetInt("WinTime") / 10) + 1) * 4 + 2;
            GameManager.winTotaldiamondNum = diamondNum;
            Tex_diamondNum.text = diamondNum.ToString();

            var tex_rewardNum = btn_watchVideo.GetChild("Text_rewardNum").asTextField;
            // Steps cyclically through rewardNums once per diamond win. With a length of 3, index
            // 2 wraps to 0.
            GameManager.rewardNumIndex++;
            GameManager.rewardNumIndex %= GameManager.rewardNums.Length;
            GameManager.diamondWatchVDNum = GameManager.rewardNums[GameManager.rewardNumIndex];
            tex_rewardNum.text = GameManager.diamondWatchVDNum.ToString();
        }

        if (GameManager.winStateNum == 1)
        {
            superBulletPanel = mainCom.GetChild("superBulletPanel").asCom;
            btn_watchVideo = superBulletPanel.GetChild("btn_doubleRecive").asCom;
            showBtn_watchVideo();
         

            
        }
        if (GameManager.winStateNum == 2)
        {
            coolDownPanel = mainCom.GetChild("coolDownPanel").asCom;
            btn_watchVideo = coolDownPanel.GetChild("btn_doubleRecive").asCom;


            showBtn_watchVideo();
        }

        
        // btn_watchVideo now refers to the current panel's button. Set replaces any earlier
        // handler, so repeated shows do not stack clicks.
        btn_watchVideo.onClick.Set(btn_watchVideoOnclick);

        // This runs after the branch above has shown the button, so the hide wins whenever the
        // cooldown is not ready.
        if (!GameManager.isCdReadey)
        {
            hideBtn_watchVideo();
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




    



    /// <summary>
    /// Every branch opens the same ad and stops the background sound. Only the recorded CDTYPE
    /// differs.
    /// </summary>
    private void btn_watchVideoOnclick()
    {
        Debug.Log("kkkkbtn_watchVideoOnclick");
        if (GameManager.winStateNum==0)
        {

      
            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");
            GameManager.CDTYPE = (int)GameManager.CDENUM.DIAMIOND;
        }

        if (GameManager.winStateNum == 1)
        {
            
            
            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");

            GameManager.CDTYPE = (int)GameManager.CDENUM.SUPERBULLT;
        }
        if (GameManager.winStateNum == 2)
        {

            ADManager.Instance.OpenAd("dj_mfzs");
            SoundManager._soundManager.stop("BG");
            GameManager.CDTYPE = (int)GameManager.CDENUM.COOLDOWN;

        }

    }




    public void hide()
    {

        mainCom.visible = false;
    }

    public void dispose()
    {

        mainCom.Dispose();
    }


    private void btn_nextLevelOnClick()
    {
        GameManager.score = 0;
        hide();
       

        // Treasure has already raised WinTime to the next level, so Level(WinTime) is the next one.
        SceneManager.LoadScene("Game/FallBall/Game/Scenes/Level" + PlayerPrefs.GetInt("WinTime"));

    }

    private void btn_homeOnClick()
    {
        // Returns to the main screen without loading a scene, so the current scene stays loaded
        // behind it.
        GameManager.score = 0;
        hide();
        GameUI._Instance.hide();
        MainUI_FallBall._Instance.show();
        GameManager._gameManager.GameStarted = false;

    }





}
