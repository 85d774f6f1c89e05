/*
 * Main menu screen, kept alive across scene loads. Awake makes sure "WinTime" is at least 1. Start
 * builds the menu, adds nine other screens as components on the same GameObject, keeps references
 * to them and hides them all. The "BackMenu" event or the back button tears everything down and
 * loads the main scene. Update polls the Escape key to open the exit screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using SimpleJson;
 using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 using LitJson;


public class MainUI_FallBall : MonoBehaviour
{
 private GComponent gComponent;
    private GComponent mainView;
    private GComponent btn_play;
    private GComponent backBtn;
    private GComponent btn_pifu;
    private LevelsUI levelsUI;
    
    
    public static MainUI_FallBall _Instance;
    private FailUI_FallBall failUI;
    private WinUI winUI;
    private rebirthUI rebirtnUI;
    private ExitGameUI exitGameUI;
    private GameUI gameUI;
    private SkinUI_FallBall skinUI;
    private FreeCardUI freeCardUI;
    private GetGiftUI getGiftUI;
    
    void Awake()
    {
        _Instance = this;
        // DontDestroyOnLoad keeps this object, and every screen added to it in Start, alive
        // through the LoadScene calls made from the menu and the level list.
        DontDestroyOnLoad(this.gameObject);
        int winTime = PlayerPrefs.GetInt("WinTime");
        Debug.Log("menuUI" + winTime);
        // A missing or non-positive value becomes 1, so on first run the play button loads Level1
        // and the level list unlocks one item.
        if (winTime <= 0)
        {
            PlayerPrefs.SetInt("WinTime",1);
        }
        
    }

    private GImage hongDianImg;

    void Start()
    {
       
        // 返回键由本模块的退出界面处理，ExitScript不再响应
        ADInstance.Instance.IsExit = true;
        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");

        gComponent = UIPackage.CreateObject("MainView", "MainUI").asCom;

        LayerManager.getInst().getLayer("Sprite").AddChild(gComponent);
        gComponent.SetSize(GRoot.inst.width, GRoot.inst.height);
        gComponent.AddRelation(GRoot.inst, RelationType.Size);

        btn_play = gComponent.GetChild("btn_play").asCom;
        btn_play.onClick.Add(btn_playOnClick);


        btn_pifu = gComponent.GetChild("btn_pifu").asCom;
        btn_pifu.onClick.Add(btn_pifuOnClick);
        
        

        backBtn = gComponent.GetChild("backBtn").asCom;
        Debug.Log("球球掉落模块当前是否只有一个" + PlayerPrefs.GetInt("SceneIndex"));
        if (PlayerPrefs.GetInt("SceneIndex") == 1)
        { 
            backBtn.visible = false;
        }
        backBtn.onClick.Add(() => BackMenu(null));
        
        hongDianImg = btn_pifu.GetChild("img_hongDian").asImage;

        isShowSkinHongDian();
        
        // AddComponent runs each new component's Awake at once, so their _Instance fields and
        // widgets exist before the GetComponent and hide calls below.
        this.gameObject.AddComponent<LevelsUI>();

        this.gameObject.AddComponent<GameUI>();
        this.gameObject.AddComponent<FailUI_FallBall>();
        this.gameObject.AddComponent<WinUI>();
        this.gameObject.AddComponent<rebirthUI>();
        this.gameObject.AddComponent<SkinUI_FallBall>();
        this.gameObject.AddComponent<FreeCardUI>();
        this.gameObject.AddComponent<GetGiftUI>();
        this.gameObject.AddComponent<ExitGameUI>();


        levelsUI = this.GetComponent<LevelsUI>();
        gameUI = this.GetComponent<GameUI>();
        failUI = this.GetComponent<FailUI_FallBall>();
        winUI = this.GetComponent<WinUI>();
        rebirtnUI = this.GetComponent<rebirthUI>();
        skinUI = this.GetComponent<SkinUI_FallBall>();
        freeCardUI = this.GetComponent<FreeCardUI>();
        getGiftUI = this.GetComponent<GetGiftUI>();
        exitGameUI = this.GetComponent<ExitGameUI>();

        // BackMenu removes this listener before tearing down, so a repeated event does not run the
        // teardown again.
        EventManager.GetInstance.AddEventListener("BackMenu", BackMenu);
        
        
        
        levelsUI.hide();
        failUI.hide();
        winUI.hide();
        rebirtnUI.hide();
        exitGameUI.hide();
        gameUI.hide();
        skinUI.hide();
        freeCardUI.hide();
        getGiftUI.hide();
        gComponent.GetChild("pushUI").asCom.visible = false;


        // Zero means unset; the threshold then defaults to 1000, as isShowSkinHongDian reads it
        // while the key is still missing.
        if (PlayerPrefs.GetInt("nextSkinDiamond") == 0)
        {
            PlayerPrefs.SetInt("nextSkinDiamond", 1000);
        }
    }

    /// <summary>
    /// The red dot appears once the stored diamonds reach the next skin price; for example, 1200
    /// against the default 1000 shows it.
    /// </summary>
    public void isShowSkinHongDian()
    {
        
        int nextSkinDiamond = PlayerPrefs.GetInt("nextSkinDiamond", 1000);

        int diamondNum = PlayerPrefs.GetInt("diamondNum");
        Debug.Log("nextSkinDiamond" + nextSkinDiamond);
        if (diamondNum>= nextSkinDiamond)
        {
            hongDianImg.visible = true;
        }
        else
        {
            hongDianImg.visible = false;
        }
    }

    private void BackMenu(object data)
    {
        EventManager.GetInstance.RemoveEventListener("BackMenu", BackMenu);
        onBackMenu();
    }

    /// <summary>
    /// Disposes each screen before destroying the GameObject. Destroy takes effect at the end of
    /// the frame, so the lines after it still run. IsExit is set back to false, the reverse of what
    /// Start does.
    /// </summary>
    private void onBackMenu()
    {
        ADInstance.Instance.IsExit = false;
        levelsUI.dispose();
        failUI.dispose();
        winUI.dispose();
        rebirtnUI.dispose();
        exitGameUI.dispose();
        gameUI.dispose();
        skinUI.dispose();
        freeCardUI.dispose();
        getGiftUI.dispose();

        Destroy(this.gameObject);
        gComponent.Dispose();
        
        Destroy(GameObject.Find("AudioManager"));
        ADManager.Dispose();
        Destroy(GameObject.Find("ADManager"));
        ADManager.Instance.CloseAd("banner");
        //本地游戏退出时调用finish_level
        AndroidManager.FinishLevel("qqdl", "");
        SceneManager.LoadScene("Game/MainScene/MainScene");
        ADManager.Instance.OpenAd("game_out");
    }


    /// <summary>
    /// Re-parses the SimpleJson object's text with LitJson and logs each entry.
    /// </summary>
    private void parseJson(JsonObject jsonMsg)
    {
        JsonData data = LitJson.JsonMapper.ToObject(jsonMsg.ToString());
        foreach (var item in data)
        {
            Debug.Log(item);
        }

        Debug.Log(data);
    }


    // Update is called once per frame
    void Update()
    {
        exitGame();
    }

    void testWWW()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        // Posts an empty form to a remote service; CanIBindPhone receives the parsed JSON reply.
        GlobalAjax.Ins.PostInGame(this, "https://api.gameservice.example/wxPowerSwitch?wbappid=YOUR_APP_ID", dict, CanIBindPhone);
    }

    /// <summary>
    /// Reads "reward_num" as a comma-separated string and logs how many parts it has; for example,
    /// "1,2,3" gives 3.
    /// </summary>
    void CanIBindPhone(SimpleJson.JsonObject www)
    {
        Debug.Log(www);
        object listStr=null;
        
             www.TryGetValue("reward_num",out listStr);

        Debug.Log(((string)listStr).Split(',').Length);
        Debug.Log(listStr);
        
        Debug.Log(listStr);
        Debug.Log("kkkkkkkkkkkkkk"+www["reward_num"]);
    }



    /// <summary>
    /// Closes the banner that GameUI and LevelsUI open, while the menu is on screen.
    /// </summary>
    public void show()
    {
        gComponent.visible = true;
        ADManager.Instance.CloseAd("banner");

        btn_pifu = gComponent.GetChild("btn_pifu").asCom;
        btn_pifu.onClick.Add(btn_pifuOnClick);
    }
    
    private void btn_pifuOnClick()
    {
        Debug.Log("btn_pifuOnClickbtn_pifuOnClick");
        showHome();

        SkinUI_FallBall._Instance.show();
    }

    
    
    
    public void btn_playOnClick()
    {
        Debug.Log("btn_playOnClick");
        gComponent.visible = false;
        Debug.Log(PlayerPrefs.GetInt("WinTime"));
        
        // The scene path ends with the stored WinTime; for example, 4 loads ".../Level4".
        SceneManager.LoadScene("Game/FallBall/Game/Scenes/Level"+PlayerPrefs.GetInt("WinTime"));
        gComponent.visible = false;
        ADManager.Instance.OpenAd("banner");
        GameManager._gameManager.GameStarted = true;
    }

    private void showHome()
    {
        gComponent.visible = true;
    }


    public void showView()
    {
        gComponent.visible = true;
        GameUI._Instance.hide();
    }
    /// <summary>
    /// Escape shows the exit screen at once, and openExitAd opens the "exit_game" ad one second
    /// later.
    /// </summary>
    public void exitGame()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitGameUI.show();
            StartCoroutine(openExitAd());
        }
    }

    public IEnumerator openExitAd()
    {
        yield return new WaitForSeconds(1);
        ADManager.Instance.OpenAd("exit_game");
    }

}
