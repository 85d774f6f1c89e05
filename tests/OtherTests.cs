/*
 * Tests of components outside the hub list: ad callbacks sent to ADManager, returning home from a
 * game, tip and demo views, popup buttons, form posts through GlobalAjax, XML table reading and
 * the sound manager. Most tests add components to new GameObjects in a running scene, push host
 * answers through AndroidHost.UnitySendMessage and advance time with Frames or Seconds. Web tests
 * use the one-shot local server from HubTests.Serve, and the XML test writes its tables to a
 * temporary resources folder that it deletes at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Caltevia;
using Caltevia.TileMaster;
using Game.HitBall.Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

public class OtherTests : Harness
{
    static int Index(string path) => EngineHost.BuildList.IndexOf(path);

    /// <summary>
    /// Host answers here take the form "flag#placement", where flag 1 or 0 gives the outcome for
    /// that ad placement.
    /// </summary>
    static void Host(string method, string answer) => AndroidHost.UnitySendMessage("ADManager", method, answer);

    /// <summary>Names and modes of the scenes that load while run goes.</summary>
    static List<string> Loads(Action run)
    {
        var loaded = new List<string>();
        UnityAction<Scene, LoadSceneMode> note = (s, m) => loaded.Add(s.name + " " + m);
        SceneManager.sceneLoaded += note;
        // The handler is removed in finally, so it does not outlive the test even if run throws.
        try { run(); } finally { SceneManager.sceneLoaded -= note; }
        return loaded;
    }

    [Fact]
    public void HitBallAdEventsDriveItsPanels()
    {
        // Config "5" starts HitBall, whose panels receive the callbacks below.
        StartHub("5");
        Seconds(1);
        new GameObject("ADManager").AddComponent<ADManager>();
        ButtonCanvas canvas = new GameObject("ButtonCanvas").AddComponent<ButtonCanvas>();
        canvas.losePanel = new GameObject("LosePanel");
        canvas.propPanel = new GameObject("PropPanel");
        SkinManager_HitBall skins = new GameObject("SkinManager").AddComponent<SkinManager_HitBall>();
        skins.skinPanel = new GameObject("SkinPanel");
        skins.btnVideo = new GameObject("BtnVideo");
        skins.skinIndex = 3;
        new GameObject("PropManager").AddComponent<PropManager>();

        // For level_fail, check 1 sets hasVideo, a failed video shows the lose panel and pauses
        // time, a successful video hides it and resumes, and check 0 shows the lose panel.
        Host("AdCheckCallBack", "1#level_fail_mfzs");
        Assert.True(ButtonCanvas.hasVideo);
        Host("VideoCallBack", "0#level_fail_mfzs");
        Assert.True(canvas.losePanel.activeInHierarchy && Time.timeScale == 0);
        Host("VideoCallBack", "1#level_fail_mfzs");
        Assert.False(canvas.losePanel.activeInHierarchy || Time.timeScale == 0);
        Host("AdCheckCallBack", "0#level_fail_mfzs");
        Assert.True(canvas.losePanel.activeInHierarchy);

        Host("AdCheckCallBack", "0#dj_mfzs");
        Assert.False(canvas.propPanel.activeInHierarchy);
        Host("AdCheckCallBack", "1#dj_mfzs");
        Assert.True(canvas.propPanel.activeInHierarchy);
        // A failed video after a successful one leaves HitBallProp at 1.
        Host("VideoCallBack", "1#dj_mfzs");
        Host("VideoCallBack", "0#dj_mfzs");
        Assert.Equal(1, PlayerPrefs.GetInt("HitBallProp"));

        Host("AdCheckCallBack", "0#skin");
        Assert.False(skins.btnVideo.activeInHierarchy);
        Host("AdCheckCallBack", "1#skin");
        Assert.True(skins.btnVideo.activeInHierarchy);
        // A failed skin video closes the panel without unlocking anything; a successful one
        // unlocks skin 3 under the key HitBallSkin3.
        Host("VideoCallBack", "0#skin");
        Assert.False(skins.skinPanel.activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("HitBallSkin3"));
        skins.skinPanel.SetActive(true);
        Host("VideoCallBack", "1#skin");
        Assert.False(skins.skinPanel.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("HitBallSkin3"));

        // An unknown placement must not raise an exception.
        Host("VideoCallBack", "1#no_such_ad");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReturnHomeLeavesTheGameOnceForTheHub()
    {
        StartHub();
        // The sixth list entry opens the piano game.
        Click("list/5");
        Seconds(1);
        Assert.Equal(Index("Game/PianoGame/Scenes/ScenesManager"), SceneManager.GetActiveScene().buildIndex);
        // Kept across loads by DontDestroyOnLoad; the check below expects it to be destroyed on
        // the way back to the hub.
        GameObject scores = new GameObject("HighScoreManager");
        UnityEngine.Object.DontDestroyOnLoad(scores);
        new ReturnHome();
        Frames(2);
        UI("n0");
        EngineHost.PressKey(KeyCode.Escape);
        Frames(3);
        Click("btn_home");
        // BackMenu is dispatched here directly after the home click.
        EventManager.GetInstance.DispatchEvent("BackMenu");
        Seconds(1.2f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Unity's == reports a destroyed object as null.
        Assert.True(scores == null);
        Assert.Null(Program.Find("n0"));
        // finishLevel carries an empty second argument, and the game_out ad opens twice during
        // this flow.
        Assert.Equal(1, Count("finishLevel(gqfk,)"));
        Assert.Equal(1, Count("closeAd(banner)"));
        Assert.Equal(2, Count("openAd(game_out)"));
        UI("list");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData("x", "钻石不足", 0)]
    [InlineData("", "", 1)]
    public void TipShowsAndClosesAfterASecond(string text, string shown, int ads)
    {
        StartHub();
        new TipMusic(text);
        Frames(2);
        Assert.Equal(shown, UI("n0").text ?? "");
        // The stage camera is drawn at depth 10 while the tip is up.
        Assert.Equal(10, GameObject.Find("Stage Camera").GetComponent<Camera>().depth);
        Assert.Equal(ads, Count("openAd(skin)"));
        // 1.1 s lets the tip's one-second timer close it.
        Seconds(1.1f);
        Assert.Null(Program.Find("n0"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DemoTextReplaysThePianoGame()
    {
        new DemoText();
        Frames(2);
        Assert.Equal(1268, UI("n2").y);
        // The click loads SettingUI on top of the current scene, then replaces everything with
        // MainGame.
        List<string> loaded = Loads(() => { Click("n2"); Frames(2); });
        Assert.Equal(new[] { "SettingUI Additive", "MainGame Single" }, loaded);
        Assert.Null(Program.Find("n2"));
    }

    [Fact]
    public void DemoTextClosesOnTuiChuOnlyOnceItsViewIsUp()
    {
        new DemoText();
        // A TuiChu sent before the view is built does not stop it from appearing.
        EventManager.GetInstance.DispatchEvent("TuiChu");
        Frames(2);
        UI("n2");
        // The second TuiChu, sent after the view has closed, leaves nothing on screen.
        EventManager.GetInstance.DispatchEvent("TuiChu");
        EventManager.GetInstance.DispatchEvent("TuiChu");
        Assert.Null(Program.Find("n2"));
    }

    [Theory]
    [InlineData(ProjectConstants.Scenes.LivesPopup, true, "LivesPopup Additive")]
    [InlineData(ProjectConstants.Scenes.IAP, true, "IAP Additive")]
    [InlineData(ProjectConstants.Scenes.LivesPopup, false, null)]
    [InlineData(ProjectConstants.Scenes.MainGame, true, null)]
    public void PopupButtonOpensItsPopupWhenAVideoIsReady(ProjectConstants.Scenes scene, bool ready, string opened)
    {
        StartHub();
        new GameObject("ADManager").AddComponent<ADManager>();
        AndroidHost.AdsReady = ready;
        // popupScene is private, so reflection sets it; the second button shows that the ad-ready
        // question is still asked only once.
        FieldInfo popup = typeof(PopupButton).GetField("popupScene", BindingFlags.NonPublic | BindingFlags.Instance);
        PopupButton button = new GameObject("Button").AddComponent<PopupButton>();
        popup.SetValue(button, scene);
        popup.SetValue(new GameObject("Other").AddComponent<PopupButton>(), ProjectConstants.Scenes.IAP);
        Frames(2);
        Assert.Equal(1, Count("isAdReady(home_mfzs)"));
        List<string> loaded = Loads(() => { button.OpenSpecifiedPopup(); Frames(); });
        // LivesPopup and IAP open additively only when a video is ready; MainGame never opens as a
        // popup.
        Assert.Equal(opened == null ? new string[0] : new[] { opened }, loaded);
    }

    [Fact]
    public void GlobalAjaxPostsTheFormAndReadsTheReply()
    {
        GlobalAjax ajax = new GameObject("Ajax").AddComponent<GlobalAjax>();
        // A second GlobalAjax must not replace the first as Ins.
        new GameObject("Ajax2").AddComponent<GlobalAjax>();
        var got = new List<string>();
        string url = HubTests.Serve("{\"reward_num\":\"1,2\"}", got);
        SimpleJson.JsonObject reply = null;
        GlobalAjax.Ins.PostInGame(ajax, url + "wxPowerSwitch", new Dictionary<string, object> { { "a", 1 }, { "b", "x y" } }, r => reply = r);
        Frames(2);
        Assert.Same(ajax, GlobalAjax.Ins);
        // The form is URL-encoded, so "x y" is sent as "b=x+y".
        Assert.Equal("POST /wxPowerSwitch a=1&b=x+y", got.Single());
        Assert.Equal("1,2", reply["reward_num"]);
    }

    [Fact]
    public void GlobalAjaxSendsAnEmptyFormForNoFieldsAndGivesNullForANonObjectReplyOrANetworkError()
    {
        GlobalAjax ajax = new GameObject("Ajax").AddComponent<GlobalAjax>();
        var got = new List<string>();
        string url = HubTests.Serve("[1]", got);
        bool called = false;
        // reply starts non-null, so a null afterwards shows that the callback set it.
        SimpleJson.JsonObject reply = new SimpleJson.JsonObject();
        GlobalAjax.PostCallback answer = r => { called = true; reply = r; };
        ajax.PostInGame(ajax, url, null, answer);
        Frames(2);
        // A null form sends an empty body, and an array reply gives null.
        Assert.Equal("POST / ", got.Single());
        Assert.True(called);
        Assert.Null(reply);

        called = false;
        reply = new SimpleJson.JsonObject();
        // A refused connection still calls the callback, with null.
        ajax.PostInGame(ajax, HubTests.FreeUrl(), null, answer);
        Frames(2);
        Assert.True(called);
        Assert.Null(reply);
    }

    [Fact]
    public void XmlReaderReadsEveryTableRowAndSkipsOtherTags()
    {
        EngineHost.ResourcesFolder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(EngineHost.ResourcesFolder, "Data"));
        string[] scores = { "20", "50", "100", "180", "250", "350", "500", "800", "1500", "3000" };
        // Builds n attributes whose values are i*10+k, so column 3 of row 2 holds 32. Ten-column
        // tables name them by the scores list (score20 … score3000); the others number them 1..n.
        Func<string, int, int, string> cols = (name, k, n) => string.Concat(Enumerable.Range(1, n).Select(i => " " + name + (n == 10 ? scores[i - 1] : i + "") + "=\"" + (i * 10 + k) + "\""));
        Table("Skin", k => "SkinID=\"" + k + "\" UnlockType=\"gold\" Price=\"200\" UnlockConditions=\"3\" SkinName=\"red &amp; blue\" Description=\"d\" SkinType=\"ball\" TaskFinish=\"0\" UnlockStatus=\"1\" NewItem=\"0\"");
        Table("Item", k => "level=\"" + k + "\"" + cols("item", k, 20));
        Table("Level", k => "level=\"" + k + "\" targetCount=\"5\" itemColorId=\"1\" clearColorID=\"2\" cylinderColorID=\"3\" sum=\"9\"" + cols("weight", k, 20));
        Table("Endless", k => "id=\"" + k + "\"" + cols("score", k, 10));

        var skins = XmlReader.ReadSkinData("Data/Skin");
        Assert.Equal(new[] { 1, 2 }, skins.Select(s => s.SkinID));
        Assert.Equal(new object[] { "gold", 200, 3, "red & blue", "d", "ball", "0", "1", "0" },
            new object[] { skins[1].UnlockType, skins[1].Price, skins[1].UnlockConditions, skins[1].SkinName, skins[1].Description, skins[1].SkinType, skins[1].TaskFinish, skins[1].UnlockStatus, skins[1].NewItem });
        var items = XmlReader.ReadItemData("Data/Item");
        Assert.Equal(new[] { 1, 2 }, items.Select(i => i.index));
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i * 10 + 2), items[1].items);
        var levels = XmlReader.ReadLevelData("Data/Level");
        // Row 2 reads level 2 and the fixed values 5, 1, 2, 3, 9.
        Assert.Equal(new[] { 2, 5, 1, 2, 3, 9 }, new[] { levels[1].level, levels[1].targetCount, levels[1].itemColorId, levels[1].clearColorID, levels[1].cylinderColorID, levels[1].sum });
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i * 10 + 2), levels[1].weights);
        var endless = XmlReader.ReadEndlessData("Data/Endless");
        Assert.Equal(new[] { 1, 2 }, endless.Select(e => e.id));
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i * 10 + 2), endless[1].weights);
        Directory.Delete(EngineHost.ResourcesFolder, true);
    }

    static void Table(string name, Func<int, string> row) =>
        File.WriteAllText(Path.Combine(EngineHost.ResourcesFolder, "Data", name + ".xml"), "<root><table " + row(1) + "/><note " + row(9) + "/><table " + row(2) + "/></root>");

    [Fact]
    public void SoundManagerPlaysByNameAndStaysOne()
    {
        Load(Index(Scenes.FallBallMenu));
        SoundManager sound = SoundManager._soundManager;
        Func<string, AudioSource> source = name => sound.sounds.Single(s => s.name == name).source;
        // BG starts looping as soon as the menu loads.
        Assert.True(source("BG").isPlaying && source("BG").loop);
        sound.play("Hit");
        sound.stop("BG");
        Assert.True(source("Hit").isPlaying);
        Assert.False(source("BG").isPlaying);
        // Reloading the scene keeps the first manager as the only one.
        Load(Index(Scenes.FallBallMenu));
        Assert.Same(sound, SoundManager._soundManager);
        Assert.True(sound != null);
        Assert.Equal(sound, UnityEngine.Object.FindObjectOfType<SoundManager>());
    }
}
