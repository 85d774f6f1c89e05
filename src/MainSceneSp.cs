/*
 * Drives the main menu that either starts one game directly or lists several games to pick from.
 * The constructor reads the id and the starting config from AndroidManager and the pay flag from
 * PlayerPrefs, then loads MainUI asynchronously. uiComplete sets up the pay popup and schedules
 * SetEvent and resetList through doOnce. It also requests a remote config, which resetConfig saves
 * to PlayerPrefs for SetEvent. Every game launcher moves the view to its loading page and
 * dispatches LoadScene with a scene path for MainSceneUI to load, and hide later disposes the
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class MainSceneSp : BaseSprite
{
    //主场景id
    string Id;
    //是否付费
    int IsPay;
    //游戏关卡
    public int gameIndex;
    //游戏配置
    public string config;

    /// <summary>
    /// Id and config come from AndroidManager here, so AndroidManager must already be initialized;
    /// MainSceneUI.Awake does that before Start builds this object.
    /// </summary>
    public MainSceneSp()
    {
        //获取互转游戏ID
        Id = AndroidManager.GetObjId();
        Debug.Log("当前id为" + Id);
        //获取关卡设置
        Debug.Log(AndroidManager.GetSceneIndex() + "当前初始场景id");
        config = AndroidManager.GetSceneIndex();
        //播放开关
        IsPay = PlayerPrefs.GetInt("IsPay", 0);
        //切换UI
        createUIAsync("MainScene", "MainUI", uiComplete);
        // Matches the 640x1136 design size that MainSceneUI.Start gives GRoot.
        PayManager.heng = 640;
        PayManager.shu = 1136;
    }

    /// <summary>
    /// 创建ui加载完毕
    /// </summary>
    /// <param name="_data"></param>
    void uiComplete(object _data)
    {
        //添加load事件
        doOnce(1, resetList);
        //初始化列表
        mainView.GetChild("list").asCom.RemoveChildren();
        // resetList and SetEvent run later through doOnce, so a remote config stored by
        // resetConfig before then is picked up by SetEvent.
        Debug.Log(PayManager.getDefaultFeeInfo().ToString()+"支付 准备成功");

        //如果是默认不付费渠道则屏蔽payui
        if (IsPay == 1||!PayManager.getDefaultFeeInfo())
        {
            // The pay button n21 is hidden when IsPay is 1 or when the default fee info is false.
            mainView.GetChild("n21").visible = false;
        }
        //弹窗
        mainView.GetChild("n21").onClick.Add(OpenPayUi);
        // n34 and n22 together form the pay popup; they start hidden and OpenPayUi shows them.
        mainView.GetChild("n34").visible = false;
        mainView.GetChild("n22").visible = false;
        //添加点击事件
        doOnce(1, SetEvent);
        //销毁广告对象
        UnityEngine.Object.Destroy(GameObject.Find("ADManager"));

        #region 互推

        //工厂类获取脚本实例,绑定ui
        IconPushManager.getInst().BindUI(mainView.GetChild("pushUI").asCom);
        //线上模式下获取互推列表
        if ("获取为空项目id" != Id)
        {
            // The remote reply goes to resetConfig; when Id equals the literal above, no request
            // is sent and SetEvent falls back to the stored or startup config.
            Debug.Log("获取后台id");
            DW.WebManager.getInst().httpGet("https://api.pushservice.example/wxIconPush?appid=" + Id, resetConfig);
        }

        #endregion 互推
        // SetButton hides the pay UI once a purchase succeeds.
        EventManager.GetInstance.AddEventListener("1Pay_success", SetButton);
    }

    /// <summary>
    /// 开启pay界面
    /// </summary>
    void OpenPayUi()
    {
        //界面
        mainView.GetChild("n34").visible = true;
        mainView.GetChild("n22").visible = true;
        //按钮事件
        mainView.GetChild("n30").onClick.Add(Purchase);
        mainView.GetChild("n33").onClick.Add(CloseUi);
    }

    /// <summary>
    /// 开启购买界面
    /// </summary>
    void Purchase()
    {
        AndroidManager.OrderPay(1);
        Debug.Log("点击购买按钮");
    }

    /// <summary>
    /// 关闭pay界面
    /// </summary>
    void CloseUi()
    {
        mainView.GetChild("n34").visible = false;
        mainView.GetChild("n22").visible = false;
    }

    /// <summary>
    /// 设置按钮可见
    /// </summary>
    /// <param name="obj"></param>
    void SetButton(object obj)
    {
        mainView.GetChild("n21").visible = false;
        mainView.GetChild("n34").visible = false;
        mainView.GetChild("n22").visible = false;
        // Unregisters itself, so later success events leave the UI alone.
        EventManager.GetInstance.RemoveEventListener("1Pay_success", SetButton);

    }

    /// <summary>
    /// 设置场景点击事件
    /// </summary>
    /// <param name="param"></param>
    void SetEvent(object param)
    {
        //再次获取最新配置
        config = PlayerPrefs.GetString("config", config);
        // PlayerPrefs is tried first, with the config field as the default, so a value saved by
        // resetConfig overrides the one from AndroidManager.
        Debug.Log(config);
        //单关便于数据统计
        string[] ConfigArr = config.Split(',');
        // Config is a comma-separated list of game ids. For example, "1,3,7" gives three entries,
        // while a single entry such as "4" jumps straight into that game; a non-numeric entry
        // makes int.Parse throw.
        Debug.Log(ConfigArr.Length+ "vvvvvvvvvvvvvvvvvvvvvvvvvvvvv"+ ConfigArr[0]);
        //进行场景判断
        if (ConfigArr.Length == 1)
        {
            // SceneIndex 1 marks single-game mode and 0 marks multi-game mode, and the two modes
            // use different interstitial ad keys.
            Debug.Log("储存当前几个场景");
            PlayerPrefs.SetInt("SceneIndex", 1);
            SetSceneIndex(ConfigArr);
            //单模式获取插屏ID
            PayManager.PlaqueAd = "level_fail";
            Debug.Log("单模式"+PayManager.PlaqueAd);
        }
        else
        {
            //多模式获取插屏ID
            PayManager.PlaqueAd = "game_fail";
            Debug.Log("多模式" + PayManager.PlaqueAd);
            PlayerPrefs.SetInt("SceneIndex", 0);

            // Each id adds one pooled list item whose controller c1 is set to the id minus one, so
            // id 1 selects index 0 and goGame maps that index back to a game; only this branch
            // makes mainView visible.
            for (int i = 0; i < ConfigArr.Length; i++)
            {
                mainView.GetChild("list").asList.AddItemFromPool();
                mainView.GetChild("list").asCom.GetChildAt(i).asCom.GetController("c1").selectedIndex = int.Parse(ConfigArr[i])-1;
                mainView.GetChild("list").asCom.GetChildAt(i).onClick.Add(goGame);
            }
            //可见
            mainView.visible = true;
            AndroidManager.finishName();
        }
    }
    /// <summary>
    /// 校准列表位置
    /// </summary>
    void resetList(object param)
    {
        Debug.Log("互推数量为" + AndroidManager.GetIconCount());
        // With no icons to show, the list is made 43 taller.
        if (AndroidManager.GetIconCount() == 0)
        {
            mainView.GetChild("list").height += 43;
        }
    }
    /// <summary>
    /// 重新从后台获取关卡配置
    /// </summary>
    void resetConfig(JsonData data)
    {
        // Only a reply that holds both gameConfig and gameConfig.config changes anything; the
        // value is turned into a string and stored under "config" for SetEvent.
        if (((IDictionary)data).Contains("gameConfig")&& ((IDictionary)data["gameConfig"]).Contains("config"))
        {
            config = data["gameConfig"]["config"] + "";
            Debug.Log(config);
            PlayerPrefs.SetString("config", config);
        }
       
    }

    /// <summary>
    /// 设置游戏场景
    /// </summary>
    void SetSceneIndex(string[] arr)
    {
        // Ids 1 to 5, 7 and 8 each start one game; any other value does nothing.
        if (int.Parse(arr[0])==1)
        {
            Debug.Log("守护球球");
            goSaveBall();
        }
        else if (int.Parse(arr[0])==2)
        {
            Debug.Log("球球掉落");
            goFallBall();
        }
        else if (int.Parse(arr[0]) == 3)
        {
            Debug.Log("高台跳球");
            goJumpBall();
        }
        else if (int.Parse(arr[0]) == 4)
        {
            Debug.Log("滚雪球大作战");
            goRollBall();
        }
        else if (int.Parse(arr[0]) == 5)
        {
            Debug.Log("砰砰打方块");
            goHitBall();
        }else if (int.Parse(arr[0]) == 7)
        {
            Debug.Log("钢琴方块");
            GoPiano();
        }
        else if (int.Parse(arr[0]) == 8)
        {
            Debug.Log("一球入洞");
            GoHoleBall();
        }

    }

    /// <summary>
    /// 点击游戏按钮后
    /// </summary>
    void goGame(EventContext context)
    {
            // Reads the c1 index that SetEvent gave the clicked item, where index equals id minus
            // 1, so 0 is id 1 and 6 is id 7.
            int index =(context.sender as GComponent).GetController("c1").selectedIndex;
        Debug.Log(index);
        switch (index)
        {
            case 0:
                goSaveBall();
                ADManager.Instance.OpenAd("game_in");
                break;
            case 1:
                goFallBall();
                ADManager.Instance.OpenAd("game_in");
                break;
            case 2:
                goJumpBall();
                ADManager.Instance.OpenAd("game_in");
                break;
            case 3:
                goRollBall();
                ADManager.Instance.OpenAd("game_in");
                break;
            case 4:
                goHitBall();
                ADManager.Instance.OpenAd("game_in");
                break;
            // Index 5 only opens the ad, and no game is started.
            case 5:
                ADManager.Instance.OpenAd("game_in");
                break;
            case 6:
                GoPiano();
                ADManager.Instance.OpenAd("game_in");
                break;
            case 7:
                GoHoleBall();
                ADManager.Instance.OpenAd("game_in");
                break;
        }
    }

    /// <summary>
    /// Every launcher follows the same order: switch c1 to page 1 and zero the bar, dispatch
    /// LoadScene with the scene path, call RemoveAllEvent, then call StartLevel with the game's
    /// code. The dispatch comes before RemoveAllEvent because MainSceneUI's loadScene listener is
    /// registered on this manager.
    /// </summary>
    private void GoHoleBall()
    {
            Debug.Log("点击到了一球入洞");
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/HoleBall/Scenes/Start");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        //友盟统计监测开始
        AndroidManager.StartLevel("yqrd");
    }
    private void GoPiano()
    {
        Debug.Log("点击到了钢琴方块");
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;

        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/PianoGame/Scenes/ScenesManager");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        AndroidManager.StartLevel("gqfk");
    }

    void goRollBall()
    {
        // gameIndex does not follow the c1 indices: RollBall sets 1, FallBall 2, JumpBall 3,
        // SaveBall 0 and HitBall 4, while GoPiano and GoHoleBall leave it unchanged.
        gameIndex = 1;
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/RollBall/_SnowBallio/Scenes/Main");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        // Called after RemoveAllEvent, so anything it registers on EventManager is not cleared by
        // that call.
        AdEvent_RollBall.initEvent();
        AndroidManager.StartLevel("gxqdzz");
    }

    void goJumpBall()
    {
        gameIndex = 3;
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/JumpBall/Scenes/MainScene");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        //友盟统计监测开始
        AdEvent_JumpBall.initEvent();
        AndroidManager.StartLevel("gttq");
    }

    void goFallBall()
    {
        gameIndex = 2;
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/FallBall/Game/Scenes/Menu");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        Game.FallBall.Game.Scripts.AdEvent_FallBall.initEvent();
        //友盟统计监测开始
        AndroidManager.StartLevel("qqdl");

    }
    
    void goSaveBall()
    {
        gameIndex = 0;
        //切换进度条源场景资源
        Debug.Log("*11111111111111111");
        mainView.GetController("c1").selectedIndex = 1;
        Debug.Log("**11111111111111111");
        mainView.GetChild("bar").asProgress.value = 0;
        Debug.Log("***11111111111111111");
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/SaveBall/Scenes/StartScene");
        Debug.Log("****11111111111111111");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        AndroidManager.StartLevel("shqq");
    }

    void goHitBall()
    {
        gameIndex = 4;
        //切换进度条源场景资源
        mainView.GetController("c1").selectedIndex = 1;
        mainView.GetChild("bar").asProgress.value = 0;
        //异步加载游戏场景资源
        EventManager.GetInstance.DispatchEvent("LoadScene", "Game/HitBall/Scenes/MainScene");
        //移除掉引用对象，使场景可进行gc
        EventManager.GetInstance.RemoveAllEvent();
        Game.HitBall.Scripts.AdEvent_HitBall.initEvent();
        AndroidManager.StartLevel("ppdfk");
        
    }

    /// <summary>
    /// MainSceneUI calls this once the scene may activate; disposal waits 0.25 through doOnce, and
    /// MainSceneUI checks hasDispose before touching the bar.
    /// </summary>
    public void hide()
    {
        doOnce(0.25f, onHide);
    }
    void onHide(object param)
    {
        dispose();
    }
}
