/*
 * Drives the game through the Game helper by tapping named UI objects, waiting simulated seconds,
 * and then checking what is shown, logged or stored. The tests cover the pause popup, the daily
 * gift, the tutorial, the rate popup and the bottom tabs. Several tests call Game.Restart after
 * acting, so their second half checks what survived in ObscuredPrefs rather than in live objects.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PausePopupSwitchesAreSavedAndItsButtonsAnswer()
    {
        Game.Start();
        Game.Tap("btn_pause");
        Game.Wait(0.5f);
        Assert.True(Game.Shown("rtPausePopup"));
        // Tapping each ON button switches that channel off and swaps in its OFF button. With
        // effects off, an effect request returns false.
        Game.Tap("goBtnBGMON");
        Game.Tap("goBtnEffectON");
        Assert.True(Game.Shown("goBtnBGMOFF"));
        Assert.True(Game.Shown("goBtnEffectOFF"));
        Assert.False(SoundManager.Instance.PlayEffect("normal_button"));
        Game.Tap("Pause/rtPausePopup/btn_rate");
        Assert.True(Game.Logged("[open url] https://play.google.com/store/apps/details?id=com.example.tapgunman"));
        Game.Tap("btn_leaderboard");
        Game.Tap("Pause/rtPausePopup/btn_close");
        Game.Wait(0.6f);
        Assert.False(Game.Shown("rtPausePopup"));

        // Both switches still read off after the restart, so they were saved. Tapping BGMOFF
        // starts the music again and stores BGMOn as true.
        Game.Restart();
        Assert.False(SoundManager.Instance.isBGMOn);
        Assert.False(SoundManager.Instance.isEffectOn);
        Game.Tap("btn_pause");
        Game.Tap("goBtnBGMOFF");
        Assert.True(SoundManager.Instance.bgmChannel.isPlaying);
        Assert.True(ObscuredPrefs.GetBool("BGMOn"));
    }

    [Fact]
    public void FourDailyGiftsOfRisingGems()
    {
        Game.Start();
        Assert.True(Game.Shown("DailyGift/rtPopup"));
        Game.Tap("btn_receive");
        Game.Wait(0.5f);
        Assert.Equal(100, Game.Data.i_jam);
        Assert.Equal("100", Game.Text("UI/txt_jam"));
        Assert.False(Game.Shown("DailyGift/rtPopup"));

        Game.Restart();
        // A restart on the same day shows no popup, so the first gift is taken only once per day.
        Assert.False(Game.Shown("DailyGift/rtPopup"));

        // Gifts two to four pay 500, 1000 and 5000 gems, so the running total goes 100, 600, 1600
        // and then 6600.
        int[] gifts = { 500, 1000, 5000 };
        int jam = 100;
        foreach (var gift in gifts)
        {
            // Saving yesterday's day of the month as the previous day makes the next start count
            // as a new day. The popup then offers the next gift.
            ObscuredPrefs.SetInt("I_previus_day", DateTime.Now.AddDays(-1).Day);
            Game.Restart();
            Assert.Equal("GET", Game.Text("text_jamValue_0"));
            Game.Tap("btn_receive");
            jam += gift;
            Assert.Equal(jam, Game.Data.i_jam);
        }

        // A fifth new day shows no popup, so the gifts end after four.
        ObscuredPrefs.SetInt("I_previus_day", DateTime.Now.AddDays(-1).Day);
        Game.Restart();
        Assert.False(Game.Shown("DailyGift/rtPopup"));
    }

    [Fact]
    public void TutorialHintsThenTheUpgradeGuideThenNeverAgain()
    {
        Game.Start();
        Assert.True(Game.Shown("Tutorial/img_Handle0"));
        Assert.Equal("TAP!", Game.Text("rtTxtTap"));
        // After three seconds the first hint is gone, and no hint or upgrade guide shows until
        // coins arrive.
        Game.Wait(3f);
        Assert.False(Game.Shown("Tutorial/img_Handle0"));
        Assert.False(Game.Shown("Tutorial/img_Handle1"));
        Assert.False(Game.Shown("Tutorial/btn_Upgrade"));

        // Reaching 100 coins brings up the upgrade guide at a price of 100. Using it raises the
        // gun to level 2 and marks the tutorial as done.
        Game.GiveCoins(100);
        Game.Wait(0.5f);
        Assert.True(Game.Shown("Tutorial/btn_Upgrade"));
        Assert.Equal("100", Game.Text("txtUpgeadePrice"));
        Game.Tap("Tutorial/btn_Upgrade");
        Assert.Equal(2, Game.Data.i_playerGunLevel);
        Assert.False(Game.Shown("Tutorial/btn_Upgrade"));
        Assert.False(Game.Shown("Tutorial/imgBlackFade"));
        Assert.True(Game.Data.isTutorialOnce);

        Game.Restart();
        Game.Wait(0.1f);
        // Host.Tap returns a message rather than throwing. Once isTutorialOnce is saved, the guide
        // button is not created again.
        Assert.Equal("no button named Tutorial/btn_Upgrade", Host.Tap("Tutorial/btn_Upgrade"));
    }

    [Fact]
    public void RatePopupOncePastEnemySixtyFive()
    {
        // With a saved spawn index of 65, one kill moves past it and raises the rate popup. After
        // the restart the index is 66 and the popup stays hidden.
        Game.Start(("I_EnemySpawnIndex", 65));
        Assert.False(Game.Shown("rtRatePopup"));
        Game.Tap("goTapFireEnemy");
        Game.Wait(0.6f);
        Assert.True(Game.Shown("rtRatePopup"));
        Game.Tap("EnemyManager/rtRatePopup/btn_rate");
        Assert.True(Game.Logged("[open url]"));
        Game.Wait(0.5f);
        Assert.False(Game.Shown("rtRatePopup"));

        Game.Restart();
        Assert.False(Game.Shown("rtRatePopup"));
        Assert.Equal(66, Game.Data.i_EnemySpawnIndex);
    }

    [Fact]
    public void RatePopupCloses()
    {
        // At index 66 the popup is open at start, so its close button can be tapped. Closing logs
        // no URL.
        Game.Start(("I_EnemySpawnIndex", 66));
        Game.Tap("btn_rateClose");
        Game.Wait(0.5f);
        Assert.False(Game.Shown("rtRatePopup"));
        Assert.False(Game.Logged("[open url]"));
    }

    [Fact]
    public void BottomTabsShowOnePanelEach()
    {
        Game.Start();
        string[] panels = { "UI/GunUpgrade", "UI/SkillUpgrade", "UI/Boss", "UI/Store" };
        string[] tabs = { "btn_gunUpgrade", "btn_skillUpgrade", "btn_bossUpgrade", "btn_inappStore" };
        Game.Wait(0.2f);
        Assert.True(Game.Shown(panels[0]));
        // The tabs are visited last to first, so each tap must hide the panel that the previous
        // tap showed. Only panel t and tab t's own highlight image may be visible.
        for (int t = tabs.Length - 1; t >= 0; t--)
        {
            Game.Tap(tabs[t]);
            for (int p = 0; p < panels.Length; p++) Assert.Equal(p == t, Game.Shown(panels[p]));
            Assert.True(Game.Shown("img_" + new[] { "gunUpgrade", "skillUpgrade", "boss", "inappStore" }[t]));
        }
    }
}
