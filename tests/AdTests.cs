/*
 * Plays the rewarded-ad boosts and the interstitial through the Game helpers. Each test starts on
 * a fresh save, taps buttons by name, and then reads back texts, log lines and AdsMode state. Taps
 * that are meant to be refused go straight to Host.Tap, because Game.Tap asserts that the reply
 * starts with "tapped".
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class AdTests
{
    [Fact]
    public void DoubleModeShowsTheSecondGunAndDoublesEveryTap()
    {
        Game.Start();
        Game.Tap("btn_doubleMode");
        // 0.3 s is 18 steps of 1/60 s, which gives the ad log line and the timer text frames to
        // appear in.
        Game.Wait(0.3f);

        Assert.True(Game.Logged("[ads] rewarded video watched to the end"));
        Assert.True(AdsMode.Instance.isTimeDoubleMode);
        Assert.True(Game.Shown("goGunLeft_0"));
        Assert.Equal("19 : 59", Game.Text("textDoubleModeTimmer"));
        Assert.EndsWith("can't be tapped now", Host.Tap("btn_doubleMode"));

        // ToughEnemy sets the HP to 10000000, and NextDraw rules out a critical, so the 40 lost
        // comes from one plain shot.
        Game.ToughEnemy();
        Game.NextDraw(critical: false);
        GunManager.Instance.GunShotAndDamage();
        Assert.Equal(10000000 - 40, EnemyManager.Instance.i_enemyHP);
    }

    [Fact]
    public void AutoModeFiresWithoutTaps()
    {
        Game.Start();
        Game.Tap("btn_AutoMode");
        Game.Wait(3f);

        Assert.True(AdsMode.Instance.isAutoShootMode);
        Assert.True(Game.Data.i_EnemyLevel > 3);
        Assert.Equal("14 : 59", Game.Text("textAutoModeTimmer"));
    }

    [Fact]
    public void BoostsResumeAfterARestartUnlessTheirTimeHasPassed()
    {
        Game.Start();
        Game.Tap("btn_doubleMode");
        Game.Tap("btn_AutoMode");
        // Moves the stored double-mode time five seconds into the past and leaves the auto mode's
        // alone, so after the restart only the double mode should count as over.
        ObscuredPrefs.SetString("StrTimeDoubleMode", DateTime.Now.AddSeconds(-5).ToString());

        Game.Restart();
        Game.Wait(0.5f);

        Assert.True(AdsMode.Instance.isAutoShootMode);
        Assert.EndsWith("can't be tapped now", Host.Tap("btn_AutoMode"));
        Assert.False(AdsMode.Instance.isTimeDoubleMode);
        Assert.False(ObscuredPrefs.GetBool("IsTimeDoubleMode"));
        Assert.False(Game.Shown("goGunLeft_0"));
        Assert.True(Game.Shown("goGunRight_0"));
        Assert.EndsWith("tapped AdsMode/btn_doubleMode", Host.Tap("btn_doubleMode"));
    }

    [Fact]
    public void WithAdsRemovedTheBoostsComeWithoutAnAd()
    {
        // IsNoadsMode is set in the save, so both taps must grant their boosts without a single
        // "[ads]" line in the log.
        Game.Start(("IsNoadsMode", true));
        Game.Tap("btn_doubleMode");
        Game.Tap("btn_AutoMode");

        Assert.True(AdsMode.Instance.isTimeDoubleMode);
        Assert.True(AdsMode.Instance.isAutoShootMode);
        Assert.False(Game.Logged("[ads]"));
    }

    [Fact]
    public void TheCoinDropSkillShowsAnInterstitialOnceOneIsLoaded()
    {
        Game.Start(("I_jam", 100));
        Game.Tap("btn_skillUpgrade");
        Game.Tap("SkillCoinDrop/btn_upgrade");
        Assert.False(Game.Logged("[ads] interstitial shown"));
        // The first tap comes before an interstitial is ready. 90 frames pass before the second
        // tap is expected to show one.
        Game.Wait(1.5f);
        Game.Tap("SkillCoinDrop/btn_upgrade");
        Assert.True(Game.Logged("[ads] interstitial shown"));
    }
}
