/*
 * Covers going out of the dungeon to the gem store. GoOut resets the run's coins, levels and
 * five-hit count but keeps gems, store upgrades, opened guns, the equipped gun and the boss index,
 * then shows the store after a loading popup. In the store, guns are bought and equipped and three
 * gem upgrades are raised. DungeonIn reloads the main scene and replaces the GameDataManager
 * instance.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Taps through the go-out popup and waits out the loading, so the caller starts in the open
    /// store.
    /// </summary>
    static void GoOutToTheStore()
    {
        Game.Tap("btn_goOut");
        Game.Tap("btn_exit");
        Game.Wait(0.6f);
    }

    [Fact]
    public void GoOutResetsTheRunAndOpensTheStoreAfterLoading()
    {
        Game.Start(("I_jam", 300), ("I_playerGunLevel", 9), ("I_assistFireLevel", 2), ("I_EnemyLevel", 14), ("I_EnemySpawnIndex", 14), ("Str_savedata_coin", "5000"),
            ("I_OutStoreDMGLevel", 2), ("Is_opened_gun_2", true), ("I_gun_equiped_index", 2), ("I_bossIndex", 3), ("I_skillFiveHitCout", 4));
        Game.Tap("btn_goOut");
        Assert.True(Game.Shown("GoOut/rtPopup"));
        Game.Tap("btn_exit");

        // While loading shows, the run's values are already reset, and isOutStoreNow marks the
        // store as open.
        Assert.True(Game.Shown("goLoadingPopup"));
        Assert.False(Game.Shown("BottomBar"));
        Assert.False(Game.Shown("UI/goTapFireEnemy"));
        Assert.Equal("0", Game.Data.big_coin.ToString());
        Assert.Equal(1, Game.Data.i_playerGunLevel);
        Assert.Equal(0, Game.Data.i_assistFireLevel);
        Assert.Equal(1, Game.Data.i_EnemyLevel);
        Assert.Equal(0, Game.Data.i_skillFiveHitCout);
        Assert.Equal(300, Game.Data.i_jam);
        Assert.Equal(2, Game.Data.i_OutStoreDMGLevel);
        Assert.True(Game.Data.is_opened_gun[2]);
        Assert.Equal(2, Game.Data.i_gun_equiped_index);
        Assert.Equal(3, Game.Data.i_bossIndex);
        Assert.True(Game.Data.isOutStoreNow);

        // Once the loading popup clears, the store shows dungeon entry and the gun buttons.
        Game.Wait(0.6f);
        Assert.False(Game.Shown("goLoadingPopup"));
        Assert.True(Game.Shown("Store/btn_DungeonIn"));
        Assert.True(Game.Shown("Store/btn_GUN_1"));
    }

    [Fact]
    public void GoOutCanBeClosed()
    {
        Game.Start();
        Game.Tap("btn_goOut");
        // Closing the popup leaves isOutStoreNow false, so the run carries on.
        Game.Tap("GoOut/rtPopup/btn_close");
        Game.Wait(0.6f);
        Assert.False(Game.Shown("GoOut/rtPopup"));
        Assert.False(Game.Data.isOutStoreNow);
    }

    [Fact]
    public void OutStoreSellsGunsForGemsAndEquipsThem()
    {
        Game.Start(("I_jam", 1000));
        GoOutToTheStore();
        // Gun 1 costs 500 gems, and buying it equips it. Gun 2 still refuses taps afterwards.
        Game.Tap("btn_GUN_1");
        Assert.Equal("500", Game.Text("text_pu_jamPrice"));
        Game.Tap("go_pu_BtnJAM");

        Assert.Equal(500, Game.Data.i_jam);
        Assert.True(Game.Data.is_opened_gun[1]);
        Assert.Equal(1, Game.Data.i_gun_equiped_index);
        Assert.Equal("Equipped", Game.Text("textEquip_1"));
        Assert.Equal("Equip", Game.Text("textEquip_0"));
        Assert.EndsWith("can't be tapped now", Host.Tap("btn_GUN_2"));

        // Tapping a gun that is already open equips it without a new purchase.
        Game.Tap("btn_GUN_0");
        Assert.Equal(0, Game.Data.i_gun_equiped_index);
        Assert.Equal("Equipped", Game.Text("textEquip_0"));
    }

    [Fact]
    public void TheFloorGunNeedsTheHundredthFloor()
    {
        Game.Start();
        GoOutToTheStore();
        // Gun 8 opens by floor rather than by gems, and its button refuses taps until i_maxFloor
        // reaches 100.
        Game.Tap("btn_GUN_8");
        Assert.Equal("Clear 100F", Game.Text("text_pu_btnFloor"));
        Assert.EndsWith("can't be tapped now", Host.Tap("go_pu_BTNFloor"));

        // Game.Start begins a fresh game, this time with a saved max floor of 100.
        Game.Start(("I_maxFloor", 100));
        GoOutToTheStore();
        Game.Tap("btn_GUN_8");
        Game.Tap("go_pu_BTNFloor");
        Assert.True(Game.Data.is_opened_gun[8]);
        Assert.Equal(8, Game.Data.i_gun_equiped_index);
    }

    [Fact]
    public void OutStoreUpgradesSpendGemsAndRaiseTheirLevels()
    {
        Game.Start(("I_jam", 1000));
        GoOutToTheStore();
        // The DMG, coin and first critical levels cost 100 gems each, and the second critical
        // level costs 500. One DMG level shows as +10 percent and as +0.2 on gun 0.
        Game.Tap("btn_DMGUpgrade");
        Game.Tap("btn_coinUpgrade");
        Game.Tap("btn_criticalUpgrade");
        Game.Tap("btn_criticalUpgrade");

        Assert.Equal(1000 - 100 - 100 - 100 - 500, Game.Data.i_jam);
        Assert.Equal(1, Game.Data.i_OutStoreDMGLevel);
        Assert.Equal(1, Game.Data.i_OutStoreCoinLevel);
        Assert.Equal(2, Game.Data.i_OutStoreCriticalLevel);
        Assert.Equal("Damage +10%", Game.Text("text_DMGInfo"));
        Assert.Equal("Get Coin +10%", Game.Text("text_coinInfo"));
        Assert.Equal("Critical DMG +300%", Game.Text("text_criticalInfo"));
        Assert.Equal("Lv.2", Game.Text("text_criticalLevel"));
        Assert.Equal("+0.2", Game.Text("textUpgradedDMG_0"));
    }

    [Fact]
    public void WhileTheStoreIsClosedAGunTapShowsTheInfoPopup()
    {
        Game.Start();
        // Without going out, gun 1 refuses taps while gun 7 opens the info popup.
        Game.Tap("btn_inappStore");
        Assert.EndsWith("can't be tapped now", Host.Tap("btn_GUN_1"));
        Game.Tap("btn_GUN_7");
        Assert.True(Game.Shown("rtOutInfo"));
        Game.Tap("btn_infoClose");
        Game.Wait(0.5f);
        Assert.False(Game.Shown("rtOutInfo"));
    }

    [Fact]
    public void DungeonInLoadsSceneMainAgainWithTheStoreClosed()
    {
        Game.Start(("I_jam", 1000));
        GoOutToTheStore();
        Game.Tap("btn_GUN_1");
        Game.Tap("go_pu_BtnJAM");
        // The old manager compares equal to null after the reload, because Unity's == reports
        // destroyed objects as null.
        var oldManager = GameDataManager.Instance;
        Game.Tap("btn_DungeonIn");
        Assert.True(Game.Shown("Store/goLoading"));
        Game.Wait(1.2f);

        Assert.True(oldManager == null);
        Assert.False(Game.Data.isOutStoreNow);
        Assert.Equal(1, Game.Data.i_gun_equiped_index);
        // The equipped gun 1 survives the reload, and the gun damage reflects it.
        Assert.Equal(400f, GunManager.Instance.f_gunDmg);
        Assert.True(Game.Shown("UI/goTapFireEnemy"));
        Assert.True(Game.Shown("BottomBar"));
        Assert.Empty(World.Errors);
    }
}
