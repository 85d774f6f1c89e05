/*
 * Tests of the hub scene, run through Harness so each one starts from a fresh engine and
 * launch-time statics. A test usually sets host answers on AndroidHost or values in PlayerPrefs,
 * calls StartHub with an optional game list, and then checks the screen through UI paths, the host
 * call log through Count, saved preferences and the active build index. EngineHost.WebHosts maps
 * the push-service address either to a one-shot local server from Serve or to a FreeUrl address,
 * so the remote-config path runs without outside access. OtherTests reuses Serve and FreeUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the Harness constructor resets the engine before every case.
/// </summary>
public class HubTests : Harness
{
    /// <summary>A local server on 127.0.0.1 that answers one request with reply and notes "METHOD /path body".</summary>
    internal static string Serve(string reply, List<string> got)
    {
        // The port is picked by FreeUrl and the listener binds it at once.
        string url = FreeUrl();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // The reply runs on a background task so that the caller returns and the game can make its
        // request during the following frames.
        Task.Run(() =>
        {
            HttpListenerContext c = listener.GetContext();
            // A request with no body still keeps the trailing space, so a GET for
            // /wxIconPush?appid=7 is noted as "GET /wxIconPush?appid=7 ".
            got.Add(c.Request.HttpMethod + " " + c.Request.RawUrl + " " + new StreamReader(c.Request.InputStream).ReadToEnd());
            byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
            // The listener stops after this reply, so only the first request gets an answer.
            listener.Stop();
        });
        return url;
    }

    /// <summary>A URL on 127.0.0.1 at a port that nothing listens on.</summary>
    internal static string FreeUrl()
    {
        // Port 0 lets the system choose an unused port, which the probe only reads and then
        // releases.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        return url;
    }

    /// <summary>
    /// Reads the private instance field "ui" of the MainSceneUI in the scene to reach the hub's
    /// view object.
    /// </summary>
    static MainSceneSp Hub() => (MainSceneSp)typeof(MainSceneUI).GetField("ui", BindingFlags.NonPublic | BindingFlags.Instance)
        .GetValue(UnityEngine.Object.FindObjectOfType<MainSceneUI>());

    /// <summary>
    /// Gives, for each list child, the page chosen on its c1 controller, which these tests take to
    /// be the game number minus one; with config "1,2,3,4,5,7,8" that gives 0,1,2,3,4,6,7.
    /// </summary>
    static int[] Pages(GComponent list) => Enumerable.Range(0, list.numChildren).Select(i => list.GetChildAt(i).asCom.GetController("c1").selectedIndex).ToArray();

    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Gives -1 for a path not in the build list, so a wrong path never matches a real scene.
    /// </summary>
    static int Index(string path) => EngineHost.BuildList.IndexOf(path);

    [Fact]
    public void StartShowsTheGameList()
    {
        // SceneIndex is set to 1 beforehand so that the check below shows that starting the hub
        // resets it to 0.
        PlayerPrefs.SetInt("SceneIndex", 1);
        StartHub("1,2,3,4,5,7,8");
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 6, 7 }, Pages(UI("list").asCom));
        Assert.Equal("game_fail", PayManager.PlaqueAd);
        Assert.Equal(0, PlayerPrefs.GetInt("SceneIndex"));
        Assert.Null(Program.Find("pushUI"));
        // Without push icons the list is 943 high; with icons it becomes 900 (see
        // PushIconsShowDistinctUrlsAndReportClicks).
        Assert.Equal(943, UI("list").height);
        Assert.Equal(1, Count("finishName"));
        Assert.Null(GameObject.Find("WebManager"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData("1", "Game/SaveBall/Scenes/StartScene", "shqq")]
    [InlineData("2", Scenes.FallBallMenu, "qqdl")]
    [InlineData("3", "Game/JumpBall/Scenes/MainScene", "gttq")]
    [InlineData("4", "Game/RollBall/_SnowBallio/Scenes/Main", "gxqdzz")]
    [InlineData("5", "Game/HitBall/Scenes/MainScene", "ppdfk")]
    [InlineData("7", "Game/PianoGame/Scenes/ScenesManager", "gqfk")]
    [InlineData("8", "Game/HoleBall/Scenes/Start", "yqrd")]
    [InlineData("6", Scenes.Hub, null)]
    public void SingleConfigStartsItsGameAtOnce(string config, string scene, string level)
    {
        StartHub(config);
        // StartHub has already waited 1.2 s; the extra second lets the chosen game's scene finish
        // loading.
        Seconds(1);
        Assert.Equal(Index(scene), Scene());
        Assert.Equal("level_fail", PayManager.PlaqueAd);
        Assert.Equal(1, PlayerPrefs.GetInt("SceneIndex"));
        // For game 6 the level is null, so the text is "startLevel()", which must not occur.
        Assert.Equal(level == null ? 0 : 1, Count("startLevel(" + level + ")"));
        // An automatic start opens no game_in ad, unlike a click in OpeningAGameLoadsItsScene.
        Assert.Equal(0, Count("openAd(game_in)"));
    }

    [Fact]
    public void OpeningAGameLoadsItsScene()
    {
        StartHub();
        GComponent hub = Hub().mainView;
        // The second list entry is game 2, whose menu scene should load, and the hub switches its
        // c1 page to the loading view.
        Click("list/1");
        Assert.Equal(1, hub.GetController("c1").selectedIndex);
        var progress = new List<double>();
        // The progress value is sampled once per frame until the scene leaves the hub, for at most
        // 20 frames.
        for (int i = 0; i < 20 && Scene() == 0; i++)
        {
            progress.Add(hub.GetChild("bar").asProgress.value);
            Frames();
        }
        // The bar never moves backwards, and at least one sample falls strictly between 50 and
        // 100, so it does not jump straight from empty to full.
        Assert.Equal(progress.OrderBy(v => v).ToList(), progress);
        Assert.Contains(progress, v => v > 50 && v < 100);
        Assert.Equal(Index(Scenes.FallBallMenu), Scene());
        Seconds(0.5f);
        Assert.Null(hub.parent);
        Assert.Equal(1, Count("startLevel(qqdl)"));
        Assert.Equal(1, Count("openAd(game_in)"));
        // With CDTYPE 2, the host's ad-check answer "0#dj_mfzs" is expected to set isCdReadey.
        GameManager.CDTYPE = 2;
        AndroidHost.UnitySendMessage("ADManager", "AdCheckCallBack", "0#dj_mfzs");
        Assert.True(GameManager.isCdReadey);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GameSixOnlyOpensTheAdAndStaysInTheHub()
    {
        StartHub("6,2");
        // The list keeps the config's order, so "6,2" gives pages 5 then 1.
        Assert.Equal(new[] { 5, 1 }, Pages(UI("list").asCom));
        Click("list/0");
        Seconds(1);
        Assert.Equal(0, Scene());
        Assert.Equal(1, Count("openAd(game_in)"));
        Assert.Equal(0, Count("startLevel"));
        // The hub list must still be on screen after clicking game 6.
        UI("list");
    }

    [Fact]
    public void RemoteConfigIsSavedAndUsedNextStart()
    {
        var got = new List<string>();
        // The remote answer carries gameConfig.config; the hub saves it and applies it in the same
        // start, so "2,5" shows pages 1 and 4.
        EngineHost.WebHosts["https://api.pushservice.example/"] = Serve("{\"gameConfig\":{\"config\":\"2,5\"}}", got);
        AndroidHost.ObjId = "7";
        StartHub();
        // The request is a GET with the host's ObjId as the appid parameter.
        Assert.Equal("GET /wxIconPush?appid=7 ", got.Single());
        Assert.Equal("2,5", PlayerPrefs.GetString("config"));
        Assert.Equal(new[] { 1, 4 }, Pages(UI("list").asCom));
    }

    [Theory]
    [InlineData("{\"other\":1}")]
    [InlineData("{\"gameConfig\":{\"id\":3}}")]
    [InlineData(null)]
    public void RemoteConfigWithoutAConfigOrAnswerChangesNothing(string reply)
    {
        // The three cases are an answer without gameConfig, a gameConfig without config, and no
        // server at all.
        EngineHost.WebHosts["https://api.pushservice.example/"] = reply == null ? FreeUrl() : Serve(reply, new List<string>());
        AndroidHost.ObjId = "7";
        StartHub();
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 6, 7 }, Pages(UI("list").asCom));
        // The saved config stays empty and the default seven-game list is shown.
        Assert.Equal("", PlayerPrefs.GetString("config"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PayOrdersAndSuccessHidesThePayButton()
    {
        StartHub();
        // The pay popup's buttons n30 and n33 stay hidden until n21 is clicked.
        Assert.Null(Program.Find("n30") ?? Program.Find("n33"));
        Click("n21");
        UI("n22");
        UI("n34");
        Click("n30");
        // n30 places an order with argument 1; n33 then closes the popup.
        Assert.Equal(1, Count("orderPay(1)"));
        Click("n33");
        Assert.Null(Program.Find("n22") ?? Program.Find("n30") ?? Program.Find("n33"));
        Click("n21");
        // A host answer beginning "1Pay_success" removes the pay button and saves IsPay as 1, so
        // the next hub start shows no pay button either.
        AndroidHost.UnitySendMessage("PayManager", "PayCheckCallBack", "1Pay_success");
        Assert.Null(Program.Find("n21") ?? Program.Find("n22") ?? Program.Find("n34"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsPay"));
        StartHub();
        Assert.Null(Program.Find("n21"));
    }

    [Theory]
    [InlineData(true, 0, "", true)]
    [InlineData(true, 0, "0Pay_fail", true)]
    [InlineData(false, 0, "", false)]
    [InlineData(true, 1, "", false)]
    public void PayButtonShowsOnlyForAnUnpaidSellingChannel(bool sells, int paid, string answer, bool shown)
    {
        AndroidHost.FeeInfo = sells;
        PlayerPrefs.SetInt("IsPay", paid);
        StartHub();
        AndroidHost.UnitySendMessage("PayManager", "PayCheckCallBack", answer);
        Assert.Equal(shown, Program.Find("n21") != null);
        // An empty or failed answer never changes IsPay.
        Assert.Equal(paid, PlayerPrefs.GetInt("IsPay"));
    }

    [Fact]
    public void PushIconsShowDistinctUrlsAndReportClicks()
    {
        // Five URLs for four bar slots leave exactly one URL unshown.
        AndroidHost.IconUrls = new List<string> { "a", "b", "c", "d", "e" };
        StartHub();
        GComponent bar = UI("pushUI/list").asCom;
        string[] urls = Enumerable.Range(0, 4).Select(i => bar.GetChildAt(i).asCom.GetChild("loader").asLoader.url).ToArray();
        Assert.Equal(4, urls.Distinct().Intersect(AndroidHost.IconUrls).Count());
        Assert.Equal(900, UI("list").height);
        Click("pushUI/list/2");
        // The click reports the URL's position in the host's list, and the clicked slot then
        // reloads with the one URL that was not shown.
        Assert.Equal(1, Count("onIconClicked(" + AndroidHost.IconUrls.IndexOf(urls[2]) + ")"));
        Assert.Equal(AndroidHost.IconUrls.Except(urls).Single(), bar.GetChildAt(2).asCom.GetChild("loader").asLoader.url);
    }

    [Theory]
    [InlineData(0, false, false, false, 0)]
    [InlineData(1, false, true, false, 1)]
    [InlineData(2, true, true, true, 2)]
    [InlineData(3, true, true, true, 3)]
    [InlineData(4, true, true, true, 4)]
    [InlineData(5, true, true, true, 5)]
    [InlineData(6, true, true, true, 6)]
    public void IconPushManagerShowsByIconCount(int count, bool bar, bool icon1, bool icon2, int filled)
    {
        AndroidHost.IconUrls = Enumerable.Range(0, count).Select(i => "u" + i).ToList();
        AndroidManager.Init();
        UIPackage.AddPackage("UI/MainScene");
        GComponent view = UIPackage.CreateObject("MainScene", "MainUI").asCom;
        GComponent push = view.GetChild("pushUI").asCom, one = UIPackage.CreateObject("MainScene", "IconItem").asCom, two = UIPackage.CreateObject("MainScene", "IconItem").asCom;
        IconPushManager.getInst().BindUI(push, one, two);
        Assert.Equal(new[] { bar, icon1, icon2 }, new[] { push.visible, one.visible, two.visible });
        var shown = Enumerable.Range(0, 4).Select(i => push.GetChild("list").asCom.GetChildAt(i).asCom).Concat(new[] { one, two })
            .Select(c => c.GetChild("loader").asLoader.url).Where(u => !string.IsNullOrEmpty(u)).ToList();
        Assert.Equal(filled, shown.Distinct().Count());
        Assert.Equal(filled, shown.Count);
    }

    [Fact]
    public void IconPushManagerFillsTheSideIconsOfALayoutWithoutTheBarOrTheSecondIcon()
    {
        AndroidManager.Init();
        UIPackage.AddPackage("UI/MainScene");
        GComponent push = UIPackage.CreateObject("MainScene", "MainUI").asCom.GetChild("pushUI").asCom, one = UIPackage.CreateObject("MainScene", "IconItem").asCom, two = UIPackage.CreateObject("MainScene", "IconItem").asCom;
        AndroidHost.IconUrls = new List<string> { "a", "b", "c", "d" };
        // With no bar, the two side icons still take two of the four URLs.
        IconPushManager.getInst().BindUI(null, one, two);
        Assert.Equal(2, new[] { one, two }.Select(c => c.GetChild("loader").asLoader.url).Intersect(AndroidHost.IconUrls).Count());
        AndroidHost.IconUrls = new List<string> { "e" };
        // With one URL and no second icon, the first icon shows that URL.
        IconPushManager.getInst().BindUI(push, one);
        Assert.True(one.visible);
        Assert.Equal("e", one.GetChild("loader").asLoader.url);
    }

    [Fact]
    public void BackKeyOpensOneExitPopupAndTheExitAd()
    {
        StartHub();
        // Starting the hub twice must still give one popup and one exit ad per key press.
        StartHub();
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        UI("btn_exit");
        Assert.Equal(1, Count("openAd(exit_game)"));
    }

    [Theory]
    [InlineData(false, 0, false, false, 1f, "btn_exit", 1, 0)]
    [InlineData(true, 0, false, false, 1f, "btn_home", 1, 0)]
    [InlineData(true, 1, false, false, 1f, "btn_exit", 1, 0)]
    [InlineData(true, 0, true, false, 1f, null, 0, 1)]
    [InlineData(false, 0, false, true, 1f, null, 0, 0)]
    [InlineData(true, 0, false, false, 0f, null, 0, 0)]
    public void BackKeyAnswersByPlaceAndState(bool inGame, int sceneIndex, bool hostDialog, bool gameExits, float timeScale, string button, int ads, int dialogs)
    {
        StartHub(inGame ? "3" : null);
        Seconds(1);
        // This overrides the SceneIndex of 1 that a single-game start saves.
        PlayerPrefs.SetInt("SceneIndex", sceneIndex);
        AndroidHost.SupportExit = hostDialog;
        ADInstance.Instance.IsExit = gameExits;
        Time.timeScale = timeScale;
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        Assert.Equal(button, new[] { "btn_exit", "btn_home" }.FirstOrDefault(b => Program.Find(b) != null));
        Assert.Equal(ads, Count("openAd(exit_game)"));
        Assert.Equal(dialogs, Count("openExitGame"));
    }

    [Fact]
    public void ExitPopupsExitGoHomeOrContinue()
    {
        StartHub();
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        Click("btn_exit");
        Assert.Equal(1, Count("applicationExit"));
        Click("btn_continue");
        Assert.Null(Program.Find("btn_exit"));

        // In JumpBall the back key shows the home popup, whose button dispatches BackMenu once;
        // Continue only closes it.
        Load(Index("Game/JumpBall/Scenes/MainScene"));
        // One more frame lets the loaded scene's objects finish setting up before the key press.
        Frames(1);
        int home = 0;
        EventManager.GetInstance.AddEventListener("BackMenu", _ => home++);
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        Click("btn_home");
        Assert.Equal(1, home);
        Assert.Null(Program.Find("btn_home"));
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        Click("btn_continue");
        Assert.Null(Program.Find("btn_home"));
        Assert.Equal(1, home);
    }
}
