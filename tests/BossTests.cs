/*
 * Runs a boss fight from the boss list to the clear popup and back to the enemies. The tests check
 * the slot labels, the HP text and bar, the gem rewards, and the give-up popup. With a gun level
 * of 100 in the save, one tap ends the fight.
 */
using UnityEngine;
using Xunit;

public class BossTests
{
    [Fact]
    public void BossFightClearRewardAndTheNextBoss()
    {
        Game.Start(("I_playerGunLevel", 100));
        Game.Tap("btn_bossUpgrade");
        Assert.Equal("Fight", Game.Text("BossSlot_0/txt_fight"));
        Assert.Equal("Lock", Game.Text("BossSlot_1/txt_fight"));
        Game.Tap("BossSlot_0/btn_fight");
        Game.Wait(1f);

        Assert.False(Game.Shown("UI/goTapFireEnemy"));
        // Slot labels are read only after a direct ButtonRefresh, so this check doesn't depend on
        // the list redrawing itself mid-fight.
        BossManager.Instance.ButtonRefresh();
        Assert.Equal("Fighting", Game.Text("BossSlot_0/txt_fight"));
        Assert.EndsWith("can't be tapped now", Host.Tap("BossSlot_0/btn_fight"));
        Assert.Equal("Slime King", Game.Text("txt_bossTitle"));
        Assert.Equal("30 / 30", Game.Text("UI/txt_bossHP"));
        Game.Tap("goTapFireBoss");
        Game.Wait(0.6f);
        // The ad button offers five times the normal 100 gems. Taking the normal reward leaves
        // i_jam at 100.
        Assert.Equal("100", Game.Text("txt_pu_jamValue"));
        Assert.Equal("500", Game.Text("txt_pu_jamValueAds"));
        Game.Tap("rtPopupClear/btn_reward");
        Game.Wait(0.5f);

        Assert.Equal(100, Game.Data.i_jam);
        Assert.Equal(1, Game.Data.i_bossIndex);
        Assert.True(Game.Shown("UI/goTapFireEnemy"));
        Assert.True(EnemyManager.Instance.goEnemy[1].activeSelf);
        Assert.Equal("Clear", Game.Text("BossSlot_0/txt_fight"));
        Assert.Equal("Fight", Game.Text("BossSlot_1/txt_fight"));
        Assert.Equal("Lock", Game.Text("BossSlot_2/txt_fight"));
    }

    [Fact]
    public void AnOverkillEmptiesTheBarAndTheAdRewardPaysFiveTimesTheGems()
    {
        // This fight is boss index 1 with 7 gems saved. The ad reward adds 300 × 5, giving 1507
        // gems, and moves the index to 2.
        Game.Start(("I_playerGunLevel", 100), ("I_bossIndex", 1), ("I_jam", 7));
        Game.Tap("btn_bossUpgrade");
        Game.Tap("BossSlot_1/btn_fight");
        Game.Wait(1f);
        // A hit far past the boss's HP must leave the bar fill at 0 and the HP text at 0, not
        // below zero.
        BossManager.Instance.BossHit(1000000);
        Assert.Equal(0f, InGameUIManager.Instance.img_bossHPBar.fillAmount);
        Assert.Equal("0 / 200A", Game.Text("UI/txt_bossHP"));
        Game.Tap("rtPopupClear/rtBtnAds");

        Assert.Equal(7 + 300 * 5, Game.Data.i_jam);
        Assert.Equal(2, Game.Data.i_bossIndex);
        Assert.True(Game.Logged("Watch_RV_BossReward"));
    }

    [Fact]
    public void GiveUpAsksThenCancelsOrEndsTheFight()
    {
        Game.Start();
        Game.Tap("btn_bossUpgrade");
        Game.Tap("BossSlot_0/btn_fight");
        Game.Wait(1f);
        Game.Tap("goBtnGiveUp");
        Assert.True(Game.Shown("rtPopupGiveup"));
        Game.Tap("btn_giveUpCancel");
        Assert.False(Game.Shown("rtPopupGiveup"));
        Assert.True(Game.Shown("Boss_0"));

        Game.Tap("goBtnGiveUp");
        Game.Tap("btn_giveUpConfirm");
        // Confirming ends the fight with no progress: the enemy view comes back, and i_bossIndex
        // stays at 0.
        Assert.False(Game.Shown("Boss_0"));
        Assert.False(Game.Shown("goBtnGiveUp"));
        Assert.True(Game.Shown("UI/goTapFireEnemy"));
        Assert.False(Game.Shown("UI/goTapFireBoss"));
        Assert.True(Game.Shown("UI/txt_enemyHP"));
        Assert.Equal(0, Game.Data.i_bossIndex);
        Assert.True(Game.Logged("[sound] bossgiveup"));
    }
}
