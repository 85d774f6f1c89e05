/*
 * Plays the FallBall mini game end to end from the hub: menu, level select, levels, revive and
 * fail flow, rewarded videos, gifts, skin shop and pause. Menu, Play, Fire, At and HitStop build
 * on each other, so a test starts from the hub, opens the menu, loads the level of WinTime and
 * acts at fixed times after the level loaded. State crosses screens through PlayerPrefs and
 * GameManager's static fields, which tests both preset and read. AndroidHost.AdsReady decides
 * whether a video is ready or counts as watched, and Count checks how often a call such as
 * openAd(game_win) was recorded.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class FallBallTests : Harness
{
    /// <summary>The hub, then FallBall's item: its menu.</summary>
    static void Menu()
    {
        StartHub();
        Click("list/1");
        // Callers expect the Menu scene to be active after this half second, as the first test
        // checks.
        Seconds(0.5f);
    }

    /// <summary>The menu's play button: the level of WinTime.</summary>
    static LevelScript Play()
    {
        Menu();
        Click("btn_play");
        // Two frames give the level scene time to load before FindObjectOfType looks for its
        // LevelScript.
        Frames(2);
        return Object.FindObjectOfType<LevelScript>();
    }

    static void Fire(float seconds)
    {
        // A hold on backGround between touch begin and end is what fires; its length decides how
        // much gets hit, one second clearing the first tower.
        UI("backGround").onTouchBegin.Call();
        Seconds(seconds);
        UI("backGround").onTouchEnd.Call();
    }

    /// <summary>Runs the level until that many seconds after it loaded.</summary>
    static void At(float time) => Seconds(time - Time.timeSinceLevelLoad);

    /// <summary>Fires while the first ring's Stop crosses the line.</summary>
    static void HitStop()
    {
        At(8.5f);
        Fire(0.5f);
        // Fire lasts from 8.5 s to 9 s; the two frames let the hit be handled before the checks.
        Frames(2);
    }

    static bool Shown(string name) => Program.Find(name) != null;

    static int Pref(string key) => PlayerPrefs.GetInt(key);

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Controller c1's selected page is how tests tell which panel or kind a screen shows.
    /// </summary>
    static int Page(string screen) => UI(screen).asCom.GetController("c1").selectedIndex;

    /// <summary>
    /// The first SoundManager sound is checked to stop while a video plays and to restart after.
    /// </summary>
    static bool BGPlaying => SoundManager._soundManager.sounds[0].source.isPlaying;

    [Fact]
    public void MenuStartsAtLevelOnePlaysAndGoesBackToTheHub()
    {
        Menu();
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, Pref("WinTime"));
        // IsExit is true while in the menu and false once back in the hub.
        Assert.True(ADInstance.Instance.IsExit);
        foreach (string screen in new[] { "GameUI", "FailUI", "WinUI", "rebirthUI", "GetGiftUI", "FreeCardUI", "SkinUI", "LevelsUI", "ExitGameUI", "pushUI" })
            Assert.False(Shown(screen), screen);
        Assert.False(UI("btn_pifu/img_hongDian").visible);

        // Leaving reports finishLevel(qqdl,) and opens the game_out ad once each.
        Click("backBtn");
        Assert.Equal("MainScene", Scene);
        Assert.False(ADInstance.Instance.IsExit);
        Assert.Equal(1, Count("finishLevel(qqdl,)"));
        Assert.Equal(1, Count("openAd(game_out)"));

        // 1000 diamonds, the price of the first skin in the shop test, turn the skin button's red
        // dot on when the menu opens again.
        PlayerPrefs.SetInt("diamondNum", 1000);
        Seconds(1.2f);
        Click("list/1");
        Seconds(0.5f);
        Assert.True(UI("btn_pifu/img_hongDian").visible);
        // The BackMenu event returns to the hub like backBtn and reports finishLevel a second
        // time.
        EventManager.GetInstance.DispatchEvent("BackMenu");
        Frames();
        Assert.Equal("MainScene", Scene);
        Assert.Equal(2, Count("finishLevel(qqdl,)"));

        Seconds(1.2f);
        Click("list/1");
        Seconds(0.5f);
        Click("btn_play");
        Frames(2);
        Assert.Equal("Level1", Scene);
        Assert.False(Shown("btn_play"));
        Assert.Equal("1", UI("Tex_levelNum").text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Menu_SingleGameChannelHidesTheBackButton()
    {
        // Started with channel 2, the hub goes straight to the menu and hides backBtn.
        StartHub("2");
        Seconds(0.5f);
        Assert.Equal("Menu", Scene);
        Assert.True(Shown("btn_play"));
        Assert.False(Shown("backBtn"));
    }

    [Fact]
    public void LevelsListUnlocksUpToWinTimeAndLoadsAnUnlockedLevel()
    {
        PlayerPrefs.SetInt("WinTime", 3);
        Menu();
        LevelsUI._Instance.show();
        GList list = UI("LevelsUI/list").asList;
        // With WinTime 3 the first three of the 100 items show their number and the rest a lock.
        Assert.Equal(100, list.numChildren);
        for (int i = 0; i < 100; i++)
        {
            GComponent item = list.GetChildAt(i).asCom;
            Assert.Equal(i >= 3, item.GetChild("img_lock").visible);
            Assert.Equal(i < 3, item.GetChild("tex_num").visible);
        }
        Assert.Equal("3", list.GetChildAt(2).asCom.GetChild("tex_num").text);

        // Item index 3, level 4, is locked: the click keeps the menu and the list; index 1 then
        // loads Level2 and sets levelNum to 2.
        Click("LevelsUI/list/3");
        Assert.Equal("Menu", Scene);
        Assert.True(Shown("LevelsUI"));

        Click("LevelsUI/list/1");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, GameManager.levelNum);
        Assert.False(Shown("LevelsUI"));
    }

    [Fact]
    public void LevelRisesFiresScoresWalksAndCountsTheTreasure()
    {
        LevelScript level = Play();
        Transform first = level.Towers[0].transform;
        At(2.5f);
        // At 2.5 s the first tower has risen to y 3.5 and firing is still blocked; by 3.2 s it is
        // allowed.
        Assert.Equal(3.5f, first.position.y, 2);
        Assert.False(GameManager._gameManager.CanFire);
        At(3.2f);
        Assert.True(GameManager._gameManager.CanFire);

        // One second of fire empties the first tower: score 5 and one diamond, both shown, and the
        // player starts walking.
        Fire(1);
        Assert.Equal(0, first.childCount);
        Assert.Equal(5, GameManager.score);
        Assert.Equal("5", UI("tex_destroyNum").text);
        Assert.Equal(1, Pref("diamondNum"));
        Assert.Equal("1", UI("tex_diamondNum").text);
        Assert.True(PlayerController._instance.IsMoving);

        // By 12.2 s the player stands at Positions[1], level.i is 1, and CurrentObstaclestoDestroy
        // reads 3 + 3 = 6.
        At(12.2f);
        Assert.Equal(1, level.i);
        Assert.Equal(level.Positions[1].position.x, PlayerController._instance.transform.position.x, 2);
        Assert.Equal(3 + 3, GameManager._gameManager.CurrentObstaclestoDestroy);
        Assert.True(GameManager._gameManager.CanFire);

        // 1.5 s more empties the treasure's health and the count, raising the score from 5 to 8.
        Fire(1.5f);
        Assert.Equal(0, Object.FindObjectOfType<Treasure>().TreasureHealth);
        Assert.Equal(0, GameManager._gameManager.CurrentObstaclestoDestroy);
        Assert.Equal(8, GameManager.score);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WinRaisesWinTimeRewardsAndGoesToTheNextLevelOrHome()
    {
        // No video ready, so the win screen shows without its video button.
        AndroidHost.AdsReady = false;
        Play();
        At(3.2f);
        Fire(1);
        At(12.2f);
        Fire(1.5f);
        // Six seconds after the treasure falls: WinTime 1 becomes 2 and diamonds 1 + 4, the 1 from
        // firing and the 4 from the treasure reward at WinTime 1.
        Seconds(6);
        Assert.Equal(2, Pref("WinTime"));
        Assert.Equal(1 + 4, Pref("diamondNum"));
        Assert.Equal("5", UI("tex_diamondNum").text);
        Assert.True(Shown("WinUI"));
        Assert.False(Shown("FreeCardUI"));
        Assert.False(WinUI._Instance.btn_watchVideo.visible);
        Assert.Equal(1, Count("openAd(game_win)"));

        Click("btn_nextLevel");
        Frames(2);
        Assert.Equal("Level2", Scene);
        Assert.Equal(0, GameManager.score);
        Assert.Equal("2", UI("Tex_levelNum").text);

        // Emptying the treasure directly wins without firing; WinTime then goes to 3.
        Object.FindObjectOfType<Treasure>().TreasureHealth = 0;
        Seconds(5);
        Assert.Equal(3, Pref("WinTime"));
        Click("WinUI/btn_home");
        Assert.False(Shown("WinUI"));
        Assert.False(Shown("GameUI"));
        Assert.True(Shown("btn_play"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StopHitOffersReviveThenCountsDownToTheFailScreen()
    {
        Play();
        HitStop();
        // Hitting Stop asks once whether the revive video is ready, opens the revive screen
        // counting from 10 and stops the game.
        Assert.Equal(1, Count("isAdReady(level_fail_mfzs)"));
        Assert.True(Shown("rebirthUI"));
        Assert.Equal("10", UI("tex_countdown").text);
        Assert.False(GameManager._gameManager.GameStarted);

        Seconds(5);
        Assert.Equal("5", UI("tex_countdown").text);
        // 5.1 s more passes the count of 10, swapping revive for fail and opening the game_fail
        // ad; CanRebirth stays true as the revive was not used.
        Seconds(5.1f);
        Assert.False(Shown("rebirthUI"));
        Assert.True(Shown("FailUI"));
        Assert.Equal(1, Count("openAd(game_fail)"));
        Assert.True(GameManager.CanRebirth);

        // btn_again reloads Level1 and clears isEnterStop, so HitStop can run on the same times
        // again.
        Click("btn_again");
        Assert.Equal("Level1", Scene);
        Assert.False(Shown("FailUI"));
        Assert.False(GameManager.isEnterStop);

        HitStop();
        // btn_skin leaves the fail screen up; FailUI's home button then closes the game screen and
        // shows the menu's play button.
        Click("btn_skin");
        Assert.True(Shown("FailUI"));
        Click("FailUI/btn_home");
        Assert.False(Shown("GameUI"));
        Assert.True(Shown("btn_play"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReviveResumesOnceThenTheNextStopFails()
    {
        Play();
        HitStop();
        // Calling onClick directly presses revive; music stops while the video plays, and two
        // frames later the game runs again with music.
        UI("btn_rebirth").onClick.Call();
        Assert.False(Shown("rebirthUI"));
        Assert.False(BGPlaying);
        Frames(2);
        Assert.Equal(1, Count("openAd(level_fail_mfzs)"));
        Assert.True(GameManager._gameManager.GameStarted);
        Assert.True(BGPlaying);

        // Firing 18 s after the first hit meets a Stop again; readiness is not asked a second
        // time, so revive is offered once and this goes straight to fail.
        At(8.5f + 18);
        Fire(0.5f);
        Frames(2);
        Assert.Equal(1, Count("isAdReady(level_fail_mfzs)"));
        Assert.False(Shown("rebirthUI"));
        Assert.True(Shown("FailUI"));
    }

    [Fact]
    public void Revive_WithoutAnAdOrUnwatchedGoesToTheFailScreen()
    {
        // Without a ready video the Stop hit skips revive and shows fail at once.
        AndroidHost.AdsReady = false;
        Play();
        HitStop();
        Assert.False(Shown("rebirthUI"));
        Assert.True(Shown("FailUI"));

        Click("btn_again");
        // Ready when hit, so revive is offered, but not ready when pressed: that counts as
        // unwatched and leads to fail with isEnterStop cleared.
        AndroidHost.AdsReady = true;
        HitStop();
        AndroidHost.AdsReady = false;
        Click("btn_rebirth");
        Frames(2);
        Assert.True(Shown("FailUI"));
        Assert.False(GameManager.isEnterStop);
    }

    [Fact]
    public void SuperBulletChargesBurstsAndBreaksStop()
    {
        PlayerPrefs.SetInt("superBulletNumber", 2);
        LevelScript level = Play();
        Assert.Equal("2", UI("cd/tex_superBulletNum").text);
        At(7.5f);
        // At 7.5 s, before Stop comes by at 8.5 s, touching cd spends one of the two bullets and
        // blocks normal fire while charging; coolDownSpeed drops to 0.2.
        UI("cd").onTouchBegin.Call();
        Assert.Equal(1, Pref("superBulletNumber"));
        Assert.Equal("1", UI("cd/tex_superBulletNum").text);
        Assert.False(GameManager._gameManager.CanFire);
        Seconds(1);
        Assert.Equal(0.2f, GameManager.coolDownSpeed);

        Seconds(3);
        // Three seconds on, the burst has emptied the first ring and tower and broken Stop without
        // any revive prompt, and speed and charge flags are back to normal.
        Assert.Equal(0, level.RotatingRings[0].transform.childCount);
        Assert.Equal(0, level.Towers[0].transform.childCount);
        Assert.Equal(0, Count("isAdReady(level_fail_mfzs)"));
        Assert.False(GameManager.isEnterStop);
        Assert.Equal(1, GameManager.coolDownSpeed);
        Assert.False(GameManager.isDestroyXuli);
    }

    [Fact]
    public void SlowdownSlowsTheRingsForFiveSeconds()
    {
        PlayerPrefs.SetInt("coolDownNumb", 1);
        LevelScript level = Play();
        Transform ring = level.RotatingRings[0].transform;
        Assert.True(UI("cooldown/img_fullcd").visible);
        // One slowdown use spends the stored charge and turns the ring at a fifth of
        // Scenes.RingSpeed; the angle difference is wrapped into 0..360 and compared in whole
        // degrees.
        UI("cooldown").onTouchBegin.Call();
        Frames();
        Assert.Equal(0, Pref("coolDownNumb"));
        float before = ring.localEulerAngles.y;
        Seconds(1);
        Assert.Equal(Scenes.RingSpeed * 0.2f, (ring.localEulerAngles.y - before + 360) % 360, 0);

        // By 5.2 s the slowdown is over, the full-charge image is hidden and the ring turns at
        // full speed.
        Seconds(4.2f);
        Assert.Equal(1, GameManager.coolDownSpeed);
        Assert.False(GameManager.isCoolDownCDFull);
        Assert.False(UI("cooldown/img_fullcd").visible);
        before = ring.localEulerAngles.y;
        Seconds(1);
        Assert.Equal(Scenes.RingSpeed, (ring.localEulerAngles.y - before + 360) % 360, 0);
    }

    [Fact]
    public void Ring_RandomSpeedTurnsAtTheSpeedItPicks()
    {
        RotateScript ring = new GameObject("Ring").AddComponent<RotateScript>();
        ring.Type = RoataionType.randdomSpeed;
        // After 1.1 s the ring has picked its speed, between 20 and 79, and half a second later it
        // has turned half of it.
        Seconds(1.1f);
        float before = ring.transform.localEulerAngles.y;
        Seconds(0.5f);
        Assert.InRange(ring.Speed.y, 20, 79);
        Assert.Equal(ring.Speed.y * 0.5f, (ring.transform.localEulerAngles.y - before + 360) % 360, 0.01);
    }

    [Fact]
    public void Player_ShowAfterStartSetsTheCannonsUpAgain()
    {
        Play();
        // Choosing skin 2 after the level has started must still bring choosePlayer up on show.
        GameManager.itemClick = 2;
        GameManager.isChoosed = true;
        PlayerController._instance.show();
        Assert.True(PlayerController._instance.choosePlayer.activeInHierarchy);
    }

    /// <summary>Opens the screen whose button asks for that video; gives the button.</summary>
    static GObject RewardButton(int cdType)
    {
        // cdType 0 and 1 are the level's super bullet and slowdown buttons. 10 to 12 are win
        // screen kinds and 13, 14 fail screen pages, all from (cdType - 10) % 3, e.g. 14 gives
        // page 1, coolDownPanel. The kind is random, so the screen is shown again up to 100 times
        // until it matches.
        if (cdType < 2) return UI(cdType == 0 ? "cd" : "cooldown");
        for (int i = 0; i < 100; i++)
        {
            if (cdType < 13) WinUI._Instance.show();
            else FailUI_FallBall._Instance.show();
            if ((cdType < 13 ? GameManager.winStateNum : Page("FailUI")) == (cdType - 10) % 3) break;
        }
        GObject watch = cdType < 13 ? WinUI._Instance.btn_watchVideo
            : UI("FailUI/" + (cdType == 13 ? "superBulletPanel" : "coolDownPanel") + "/btn_doubleRecive");
        Assert.True(watch.visible);
        return watch;
    }

    [Theory]
    [InlineData(0, "superBulletNumber")]
    [InlineData(1, "coolDownNumb")]
    [InlineData(10, "diamondNum")]
    [InlineData(11, "superBulletNumber")]
    [InlineData(12, "coolDownNumb")]
    [InlineData(13, "superBulletNumber")]
    [InlineData(14, "coolDownNumb")]
    public void EachWatchedVideoGivesItsRewardOnce(int cdType, string reward)
    {
        Play();
        GObject button = RewardButton(cdType);
        Action tap = () => (cdType < 2 ? button.onTouchBegin : button.onClick).Call();
        // For cdType 10 the offer is diamonds times multiplier, 6 x 3 = 18 at WinTime 1 per the
        // win panel test; every other reward is one.
        int offer = cdType == 10 ? int.Parse(UI("diamondPanel/Tex_diamondNum").text) * int.Parse(UI("diamondPanel/btn_doubleRecive/Text_rewardNum").text) : 1;
        // First tap without a ready video: CDTYPE is set and music pauses, but two frames later it
        // plays again and nothing is given.
        AndroidHost.AdsReady = false;
        tap();
        Assert.Equal(cdType, GameManager.CDTYPE);
        Assert.False(BGPlaying);
        Frames(2);
        Assert.Equal(0, Pref(reward));
        Assert.True(BGPlaying);

        // Second tap with a video: openAd(dj_mfzs) has now been counted for both taps, the reward
        // is given once, and only the level's own buttons stay visible.
        AndroidHost.AdsReady = true;
        tap();
        Frames(2);
        Assert.Equal(2, Count("openAd(dj_mfzs)"));
        Assert.Equal(offer, Pref(reward));
        Assert.Equal(cdType < 2, button.visible);
        if (cdType == 10) Assert.Equal(offer.ToString(), WinUI._Instance.Tex_diamondNum.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Video_ReadyAnswerShowsOrHidesTheVideoOffers(bool ready)
    {
        AndroidHost.AdsReady = ready;
        Play();
        Frames(2);
        // The ready answer arrives within two frames and drives every video offer: both plus
        // icons, the win screen's button and the fail screen's button on its current page.
        Assert.Equal(ready, GameManager.isCdReadey);
        Assert.Equal(ready, UI("cd/img_jia").visible);
        Assert.Equal(ready, UI("cooldown/img_jia").visible);
        WinUI._Instance.show();
        Assert.Equal(ready, WinUI._Instance.btn_watchVideo.visible);
        FailUI_FallBall._Instance.show();
        Assert.Equal(ready, UI("FailUI/" + (Page("FailUI") == 0 ? "superBulletPanel" : "coolDownPanel") + "/btn_doubleRecive").visible);
    }

    [Fact]
    public void GiftPopupGivesEachGift()
    {
        Play();
        GetGiftUI gift = GetGiftUI._Instance;
        // show(0) gives a super bullet with the tb_kapai2 card, show(1) a slowdown with tb_kapai1,
        // show(2) the win total of diamonds times the video multiplier on page 1, show(3) a random
        // skin 1 to 3 on page 2 whose icon is tb_ plus its number.
        gift.show(0);
        Assert.True(Shown("GetGiftUI"));
        Assert.Equal("ui://MainView/tb_kapai2", ((GLoader)UI("GetGiftUI/img1")).url);
        Assert.Equal(1, Pref("superBulletNumber"));
        gift.show(1);
        Assert.Equal("ui://MainView/tb_kapai1", ((GLoader)UI("GetGiftUI/img1")).url);
        Assert.Equal(1, Pref("coolDownNumb"));
        gift.show(2);
        Assert.Equal(1, Page("GetGiftUI"));
        Assert.Equal(GameManager.winTotaldiamondNum * GameManager.diamondWatchVDNum, Pref("diamondNum"));
        Assert.Equal(Pref("diamondNum").ToString(), UI("GameUI/tex_diamondNum").text);
        gift.show(3);
        Assert.Equal(2, Page("GetGiftUI"));
        Assert.InRange(GameManager.itemClick, 1, 3);
        Assert.True(GameManager.isChoosed);
        for (int i = 0; i < 30; i++)
        {
            gift.show(3);
            Assert.Equal("ui://MainView/tb_" + GameManager.itemClick, ((GLoader)UI("GetGiftUI/img3")).url);
        }

        // With no argument the gift is random; 60 tries see all three pages.
        var pages = new HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            gift.show();
            pages.Add(Page("GetGiftUI"));
        }
        Assert.Equal(3, pages.Count);

        // Opened here without the free card, closing the gift leaves the win screen hidden.
        Click("GetGiftBG");
        Assert.False(Shown("GetGiftUI"));
        Assert.False(Shown("WinUI"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FreeCardGivesAGiftForAVideoThenTheWinScreen()
    {
        Play();
        GameManager.freeCardUIran = 2;
        FreeCardUI._Instance.show();
        // Clicking n4 at once opens no video; after a second btn_giveUp closes the free card for
        // the win screen.
        Click("n4");
        Assert.Equal(0, Count("openAd(dj_mfzs)"));
        Seconds(1);
        Click("btn_giveUp");
        Assert.False(Shown("FreeCardUI"));
        Assert.True(Shown("WinUI"));

        WinUI._Instance.hide();
        GameManager.freeCardUIran = 2;
        FreeCardUI._Instance.show();
        Seconds(1);
        // Clicking n6 after a second sets CDTYPE 20 and plays a video; the gift it gives closes to
        // the win screen and freeCardUIran ends at 10.
        Click("n6");
        Assert.Equal(20, GameManager.CDTYPE);
        Frames(2);
        Assert.Equal(1, Count("openAd(dj_mfzs)"));
        Assert.False(Shown("FreeCardUI"));
        Assert.True(Shown("GetGiftUI"));
        Click("GetGiftBG");
        Assert.True(Shown("WinUI"));
        Assert.Equal(10, GameManager.freeCardUIran);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Gift_DiamondLabelShowsWhatIsAdded()
    {
        Play();
        // Diamonds start at zero here, so the stored total equals what the gift added.
        GetGiftUI._Instance.show(2);
        Assert.Equal(Pref("diamondNum").ToString(), UI("GetGiftUI/tex_diamondNum").text);
    }

    [Fact]
    public void FreeCard_GivingUpEndsTheFreeCardPathSoALaterGiftClosesWithoutTheWinScreen()
    {
        Play();
        GameManager.freeCardUIran = 2;
        FreeCardUI._Instance.show();
        // Giving up right away, then hiding the win screen, ends the path: a later gift closes
        // without bringing the win screen back.
        Click("btn_giveUp");
        WinUI._Instance.hide();
        GetGiftUI._Instance.show(0);
        Click("GetGiftBG");
        Assert.False(Shown("WinUI"));
    }

    [Fact]
    public void SkinShopSellsAtItsPricesAndSaysWhenDiamondsAreShort()
    {
        PlayerPrefs.SetInt("diamondNum", 1200);
        Menu();
        Click("btn_pifu");
        Assert.True(Shown("SkinUI"));
        GList list = UI("SkinUI/list").asList;
        for (int i = 1; i < 4; i++)
            Assert.Equal((500 + i * 500).ToString(), list.GetChildAt(i).asCom.GetChild("tex_diamondNum").text);
        Assert.True(list.GetChildAt(0).asCom.GetChild("tex_hadIt").visible);
        Assert.True(list.GetChildAt(0).asCom.GetChild("img_gou").visible);

        Click("SkinUI/list/1");
        Assert.Equal(1, Page("SkinUI"));
        Assert.Equal("1000", UI("skinTipUI/tex_diamondNum").text);
        // Unlocking skin 1 takes 1000 of 1200, leaving 200, records it as owned, sets
        // nextSkinDiamond to the 1500 of skin 2 and selects it.
        Click("btn_unLock");
        Assert.Equal(0, Page("SkinUI"));
        Assert.Equal(200, Pref("diamondNum"));
        Assert.Equal(1, Pref("itemIndex1"));
        Assert.Equal(1500, Pref("nextSkinDiamond"));
        Assert.Equal(1, GameManager.itemClick);
        Assert.True(list.GetChildAt(1).asCom.GetChild("tex_hadIt").visible);

        // 1500 for skin 2 is more than the 200 left, so page 2, the not-enough tip, opens and the
        // diamonds are untouched.
        Click("SkinUI/list/2");
        Assert.Equal(2, Page("SkinUI"));
        Click("NotEnoughTip/btn_close");
        Assert.Equal(0, Page("SkinUI"));
        Assert.Equal(200, Pref("diamondNum"));

        Click("SkinUI/list/0");
        Assert.Equal(0, GameManager.itemClick);
        Assert.True(list.GetChildAt(0).asCom.GetChild("img_gou").visible);
        Assert.False(list.GetChildAt(1).asCom.GetChild("img_gou").visible);

        Click("SkinUI/btn_home");
        Assert.False(Shown("SkinUI"));
        // With 200 diamonds against the next price of 1500, the red dot stays off after leaving.
        Assert.False(UI("btn_pifu/img_hongDian").visible);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EscapePausesTheLevelUntilContinueAndExitAsksTheHost()
    {
        Play();
        At(3.2f);
        // Escape pauses on the exit screen: the exit_game ad is counted only after the second of
        // fire, and that fire scores nothing.
        EngineHost.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.True(Shown("ExitGameUI"));
        Assert.Equal(0, Count("openAd(exit_game)"));
        Fire(1);
        Assert.Equal(0, GameManager.score);
        Assert.Equal(1, Count("openAd(exit_game)"));

        // After btn_continue the same fire scores 5; a second Escape then btn_exit calls
        // applicationExit and reports finishLevel once.
        Click("btn_continue");
        Assert.False(Shown("ExitGameUI"));
        Fire(1);
        Assert.Equal(5, GameManager.score);

        EngineHost.PressKey(KeyCode.Escape);
        Frames(2);
        Click("btn_exit");
        Assert.Equal(1, Count("applicationExit"));
        Assert.Equal(1, Count("finishLevel(qqdl,)"));
    }

    [Fact]
    public void WinPanel_KindFollowsTheRollAndDiamondOffersGrowAndCycle()
    {
        Play();
        var offers = new List<string>();
        foreach (int winTime in new[] { 1, 10, 25, 9 })
        {
            PlayerPrefs.SetInt("WinTime", winTime);
            // Only kind 0, the diamond panel, shows the offer, so the screen is redrawn until the
            // roll lands on it.
            do WinUI._Instance.show(); while (GameManager.winStateNum != 0);
            offers.Add(UI("diamondPanel/Tex_diamondNum").text + "x" + UI("diamondPanel/btn_doubleRecive/Text_rewardNum").text);
        }
        // WinTime 1 and 9 give 6 x 3, 10 gives 10 x 2, 25 gives 14 x 5.
        Assert.Equal(new[] { "6x3", "10x2", "14x5", "6x3" }, offers);

        var kinds = new HashSet<int>();
        for (int seed = 0; seed < 100; seed++)
        {
            // Reseeding gives the screen the same first Random.Range(0, 101) roll the test draws:
            // below 30 is kind 0, below 65 kind 1, else kind 2, and the page follows the kind.
            UnityEngine.Random.InitState(seed);
            int roll = UnityEngine.Random.Range(0, 101);
            UnityEngine.Random.InitState(seed);
            WinUI._Instance.show();
            Assert.Equal(roll < 30 ? 0 : roll < 65 ? 1 : 2, GameManager.winStateNum);
            Assert.Equal(GameManager.winStateNum, Page("WinUI"));
            kinds.Add(GameManager.winStateNum);
        }
        Assert.Equal(3, kinds.Count);
    }

    /// <summary>
    /// The rewards fit 4 plus 4 for every full ten in the new WinTime: 2 gives 4, 10 gives 8, 100
    /// gives 44; at 100 WinTime stays and nothing is given.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 4)]
    [InlineData(9, 10, 8)]
    [InlineData(99, 100, 44)]
    [InlineData(100, 100, 0)]
    public void Treasure_RewardGrowsEveryTenWinsUpToTheHundredth(int winTime, int nextWinTime, int reward)
    {
        PlayerPrefs.SetInt("WinTime", winTime);
        Play();
        Assert.Equal("Level" + winTime, Scene);
        Object.FindObjectOfType<Treasure>().TreasureHealth = 0;
        Seconds(5);
        Assert.Equal(nextWinTime, Pref("WinTime"));
        Assert.Equal(reward, Pref("diamondNum"));
        // Either the win screen or the free card screen may come up after a win.
        Assert.True(Shown("WinUI") || Shown("FreeCardUI"));
    }
}
