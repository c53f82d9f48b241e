/*
 * Covers the skill tab: the gem-priced coin drop, the timed five-hit mode, leadership, the speeder
 * and the free-gem ad. Timed skills keep their end time in ObscuredPrefs as DateTime text. The
 * tests therefore move the clock by writing a past time to that key and then reopening the tab or
 * restarting, which makes the code read the key again.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SkillTests
{
    [Fact]
    public void CoinDropTradesGemsForCoinsThatFallFromThePool()
    {
        // At enemy level 3 the drop costs 30 gems and pays 45000 coins. Once the coins land, the
        // HUD shows 450B (five digits map to B).
        Game.Start(("I_EnemyLevel", 3), ("I_EnemySpawnIndex", 3), ("I_jam", 100));
        Game.Tap("btn_skillUpgrade");
        Assert.Equal("30", Game.Text("SkillCoinDrop/text_jamPrice"));
        Game.Tap("SkillCoinDrop/btn_upgrade");

        Assert.Equal(70, Game.Data.i_jam);
        Assert.Equal("45000", Game.Data.big_coin.ToString());
        Assert.True(Game.Data.isCoinDropSkillUsed);
        // The upgrade button comes back after about 1.5 seconds of loading.
        Assert.True(Game.Shown("goTxtLoading"));
        Game.Wait(1.5f);
        Assert.True(Game.Shown("SkillCoinDrop/btn_upgrade"));
        Assert.Equal("450B", Game.Text("UI/txt_coin"));

        // The offered coin value grows with the enemy level, and switching tabs refreshes the
        // label.
        Game.Data.i_EnemyLevel = 1000;
        Game.Tap("btn_gunUpgrade");
        Game.Tap("btn_skillUpgrade");
        Assert.Equal("500G", Game.Text("SkillCoinDrop/text_coinValue"));
    }

    [Fact]
    public void FiveHitModeLastsAMinuteAndEndsOnceItsTimeHasPassed()
    {
        Game.Start(("I_jam", 100));
        Game.Tap("btn_skillUpgrade");
        // The first five-hit costs 50 gems. The price then rises to 100 after one use and to 400
        // after two.
        Game.Tap("SkillDmgFive/btn_upgrade");
        Assert.True(SkillManager.Instance.isSkillFiveHitMode);
        Assert.Equal(50, Game.Data.i_jam);
        Assert.Equal(1, Game.Data.i_skillFiveHitCout);
        Assert.Equal("0 : 59", Game.Text("text_timmer"));

        // Writing a past end time and refreshing the tab ends the mode, hides the timer and shows
        // the next price. The 50 gems left can't pay it, so the button refuses the tap.
        ObscuredPrefs.SetString("TimeFiveMode", DateTime.Now.AddSeconds(-1).ToString());
        Game.Tap("btn_gunUpgrade");
        Game.Tap("btn_skillUpgrade");
        Game.Wait(0.1f);
        Assert.False(SkillManager.Instance.isSkillFiveHitMode);
        Assert.True(Game.Shown("SkillDmgFive/text_Price"));
        Assert.False(Game.Shown("text_timmer"));
        Assert.Equal("100", Game.Text("SkillDmgFive/text_Price"));
        Assert.EndsWith("can't be tapped now", Host.Tap("SkillDmgFive/btn_upgrade"));
    }

    [Fact]
    public void AFiveHitModeThatRanOutWhileTheGameWasClosedEndsAtStart()
    {
        Game.Start(("I_jam", 1000), ("I_skillFiveHitCout", 1));
        Game.Tap("btn_skillUpgrade");
        Game.Tap("SkillDmgFive/btn_upgrade");
        ObscuredPrefs.SetString("TimeFiveMode", DateTime.Now.AddMinutes(-1).ToString());

        InGameUIManager.Instance = null; // a new process: no UI until the chain's last step
        // The restart must end the expired mode without errors, even though the UI manager is
        // created only at the end.
        Game.Restart();
        Assert.Empty(World.Errors);
        Assert.False(SkillManager.Instance.isSkillFiveHitMode);
        Game.Tap("btn_skillUpgrade");
        Assert.Equal("400", Game.Text("SkillDmgFive/text_Price"));
        Game.Tap("SkillDmgFive/btn_upgrade");
        // 1000 gems, less 100 for the second use and 400 for the third.
        Assert.Equal(1000 - 100 - 400, Game.Data.i_jam);
    }

    [Fact]
    public void LeadershipCostsGemsAndEveryFourthLevelAnAd()
    {
        Game.Start(("I_jam", 1500));
        Game.Tap("btn_skillUpgrade");
        // Levels one to four cost 50, 100, 400 and 900 gems, and each level adds 10 percent.
        for (int i = 0; i < 4; i++) Game.Tap("btn_upgradeByJam");
        Assert.Equal(4, Game.Data.i_skillLeadershipLv);
        Assert.Equal(1500 - 50 - 100 - 400 - 900, Game.Data.i_jam);
        // At level 4 the gem button hides and only the ad button raises the level, after which the
        // gem button returns.
        Assert.False(Game.Shown("btn_upgradeByJam"));
        Assert.Equal("Lv.4(+40%)", Game.Text("SkillLeadership/text_skillLv"));
        Game.Tap("btn_upgradeByRV");
        Assert.Equal(5, Game.Data.i_skillLeadershipLv);
        Assert.True(Game.Shown("btn_upgradeByJam"));
        Game.Tap("btn_gunUpgrade");
        Assert.Equal("+10", Game.Text("PlayerGunUpgradeUI/text_skillDMG"));
    }

    [Fact]
    public void SpeederShortensTheAssistIntervalUpToTenLevels()
    {
        // Each speeder level costs gems and takes 0.1 s off the assist interval. The gun tab shows
        // the same cut.
        Game.Start(("I_jam", 50), ("I_assistFireLevel", 1));
        Game.Tap("btn_skillUpgrade");
        Game.Tap("SkillSpeeder/btn_upgrade");
        Assert.Equal(1, Game.Data.i_skillAssistantSpeedLv);
        Assert.Equal("Lv.1(-0.1sec)", Game.Text("SkillSpeeder/text_skillLv"));
        Game.Tap("btn_gunUpgrade");
        Assert.Equal("-0.1", Game.Text("AssistGunFire/text_skillAssistantSpeed"));

        // At level 10 the button hides and the label switches to the MAX form.
        Game.Start(("I_skillAssistantSpeedLv", 10), ("I_skillLeadershipLv", 3));
        Game.Tap("btn_skillUpgrade");
        Assert.False(Game.Shown("SkillSpeeder/btn_upgrade"));
        Assert.Equal("Lv.MAX10(-1sec)", Game.Text("SkillSpeeder/text_skillLv"));
    }

    [Fact]
    public void AtSpeedLevelNineEachAssistWeaponFiresEvery09SecondsSoonerThanItsBase()
    {
        // Hits are heard after the first shot (0.1 s in, plus the cannon's and the magic's flight),
        // then every 4 - 0.9, 4.5 - 0.9, 5.5 - 0.9 and 6.5 - 0.9 s.
        foreach (var (weapon, sound, seconds) in new[] { ("I_assistFireLevel", "[sound] fire", 6.5f),
            ("I_assistElectronicLevel", "[sound] elect", 7.5f), ("I_assistCannonLevel", "[sound] cannon_hit", 11f),
            ("I_assistMagicianLevel", "[sound] maigc_hit", 15.5f) })
        {
            // Three hits must be logged within the wait. For fire they come near 0.1, 3.2 and 6.3
            // s, and the fourth, near 9.4 s, falls after the 6.5 s limit.
            Game.Start((weapon, 1), ("I_skillAssistantSpeedLv", 9));
            Game.ToughEnemy();
            Game.Wait(seconds);
            // Splitting the log on the sound text gives one more piece than there are matches.
            Assert.Equal(3, Game.Log.ToString().Split(sound).Length - 1);
        }
    }

    [Fact]
    public void FreeGemsByAdThenAThreeMinuteCooldown()
    {
        // At enemy level 30 the ad pays 600 gems, then starts a three-minute cooldown that is kept
        // across a restart.
        Game.Start(("I_EnemyLevel", 30), ("I_EnemySpawnIndex", 30));
        Game.Tap("btn_skillUpgrade");
        Assert.Equal("600", Game.Text("text_rewardCoinValue"));
        Game.Tap("SkillCoinDrop/btn_Reward");

        Assert.Equal(600, Game.Data.i_jam);
        Assert.Equal("Wait... >", Game.Text("text_rewardCoinValue"));
        Assert.Equal("2 : 59", Game.Text("text_TimeRewardLoading"));
        Assert.EndsWith("can't be tapped now", Host.Tap("SkillCoinDrop/btn_Reward"));
        Game.Restart();
        Game.Tap("btn_skillUpgrade");
        Assert.EndsWith("can't be tapped now", Host.Tap("SkillCoinDrop/btn_Reward"));

        // The skill tab refresh reads the saved end of the cooldown again.
        ObscuredPrefs.SetString("TimeRewardLoading", DateTime.Now.AddSeconds(-1).ToString());
        Game.Tap("btn_skillUpgrade");
        Game.Wait(0.1f);
        Assert.Equal("600", Game.Text("text_rewardCoinValue"));
        // When the button accepts the tap, Host.Tap returns a message that ends with the tapped
        // path.
        Assert.EndsWith("tapped UI/SkillUpgrade/SkillCoinDrop/btn_Reward", Host.Tap("SkillCoinDrop/btn_Reward"));
    }
}
