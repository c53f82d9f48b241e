/*
 * Checks coin and gem spending. The player gun upgrade raises damage and price, and the four
 * assist weapons, once bought and levelled, fire on their own timers. Each purchase handler,
 * called directly with no coins or gems, leaves every level and balance unchanged.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void GunUpgradeSpendsCoinsAndRaisesTheDamage()
    {
        Game.Start();
        Game.GiveCoins(150);
        // Level 2 costs 100 coins and raises the damage to 24 and the next price to 400. The 50
        // coins left can't pay that price.
        Game.Tap("PlayerGunUpgradeUI/btn_upgrade");

        Assert.Equal(2, Game.Data.i_playerGunLevel);
        Assert.Equal("50", Game.Data.big_coin.ToString());
        Assert.Equal(24f, GunManager.Instance.f_gunDmg);
        Assert.Equal("N-17 Lv.2", Game.Text("text_gunLv"));
        Assert.Equal("400", Game.Text("text_lvUpPrice"));
        Assert.True(Game.Logged("[sound] upgrade_button"));
        Assert.EndsWith("can't be tapped now", Host.Tap("PlayerGunUpgradeUI/btn_upgrade"));
    }

    [Fact]
    public void AssistWeaponsAreBoughtLevelledAndFireOnTheirTimers()
    {
        Game.Start();
        Game.GiveCoins(10000000);
        // Buying fire, electronic, cannon and magic costs 1000, 20000, 300000 and 2000000 coins,
        // and fire's level 2 upgrade costs 10180.
        Game.Tap("AssistGunFire/btn_buy");
        Game.Tap("AssistElectronic/btn_buy");
        Game.Tap("AssistCannon/btn_buy");
        Game.Tap("AssistMagic/btn_buy");
        Game.Tap("AssistGunFire/btn_assistGunFire");

        Assert.Equal(2, Game.Data.i_assistFireLevel);
        Assert.Equal(1, Game.Data.i_assistElectronicLevel);
        Assert.Equal(1, Game.Data.i_assistCannonLevel);
        Assert.Equal(1, Game.Data.i_assistMagicianLevel);
        Assert.Equal((10000000 - 1000 - 20000 - 300000 - 2000000 - 10180).ToString(), Game.Data.big_coin.ToString());
        Assert.Equal("Fire blaster Lv.2", Game.Text("AssistGunFire/text_GunName_Lv"));

        // Each fires about 0.1 s after it is switched on and again after its interval (the first
        // sounds may find every channel busy with the purchase sounds).
        Game.ToughEnemy();
        Game.Wait(5f);
        foreach (var sound in new[] { "[sound] fire", "[sound] elect", "[sound] cannon_hit", "[sound] maigc_hit" })
            Assert.True(Game.Logged(sound), sound);
        // Enemy HP must fall by more than 117600 in all.
        Assert.True(EnemyManager.Instance.i_enemyHP < 10000000 - 1600 - 6000 - 30000 - 80000);
    }

    [Fact]
    public void PurchasesWithoutEnoughCoinsOrGemsChangeNothing()
    {
        Game.Start();
        PlayerGunUpgradeUI upgrade = Game.Object("PlayerGunUpgradeUI").GetComponent<PlayerGunUpgradeUI>();
        // The handlers are called directly rather than through taps, so the refusals below come
        // from the handlers themselves.
        upgrade.GetButtonUpgrade();
        Game.Object("GunManager/AssistGunFire").GetComponent<AssistGunFire>().GetButtonAssistFireLevelUp();
        SkillCoinDrop.Instance.GetBtnSkillCoinDrop();
        Game.Object("SkillManager/SkillDmgFive").GetComponent<SkillDmgFive>().GetBtnSkillFiveHit();
        SkillLeadership.Instance.GetButtonLvUP();
        Game.Object("SkillManager/SkillSpeeder").GetComponent<SkillSpeeder>().GetButtonSkillSpeeder();
        StoreUI.Instance.GetBtnOutStoreDMGUpgrade();
        StoreUI.Instance.GetBtnOutStoreCoinUpgrade();
        StoreUI.Instance.GetBtnOutStoreCriticalUpgrade();

        Assert.Equal(1, Game.Data.i_playerGunLevel);
        Assert.Equal(0, Game.Data.i_assistFireLevel);
        Assert.False(SkillManager.Instance.isSkillFiveHitMode);
        Assert.Equal(0, Game.Data.i_skillLeadershipLv);
        Assert.Equal(0, Game.Data.i_skillAssistantSpeedLv);
        Assert.Equal(0, Game.Data.i_OutStoreDMGLevel + Game.Data.i_OutStoreCoinLevel + Game.Data.i_OutStoreCriticalLevel);
        Assert.Equal("0", Game.Data.big_coin.ToString());
        Assert.Equal(0, Game.Data.i_jam);
        // The coin drop's price label shows Need Jam for a while, then goes back to its price of
        // 10.
        Assert.Equal("Need Jam", SkillCoinDrop.Instance.text_jamPrice.text);
        Game.Wait(1.2f);
        Assert.Equal("10", SkillCoinDrop.Instance.text_jamPrice.text);
    }
}
