/*
 * Checks tap-fire combat against normal enemies: damage and criticals, kill rewards, the
 * tenth-enemy chest and floor reward, and how level, spawn index and floor advance. NextDraw fixes
 * whether the next hit is critical, and ToughEnemy keeps the enemy alive, so damage can be read
 * straight off i_enemyHP. Expected values follow from the save keys each test starts with.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void TapFireKillsTheEnemyPaysAndBringsTheNext()
    {
        Game.Start();
        Game.Tap("goTapFireEnemy");
        Game.Wait(0.5f);

        Assert.Equal("250", Game.Text("UI/txt_coin"));
        Assert.Equal("1", Game.Text("UI/txt_jam"));
        Assert.Equal(2, Game.Data.i_EnemyLevel);
        Assert.True(EnemyManager.Instance.goEnemy[2].activeSelf);
        Assert.False(EnemyManager.Instance.goEnemy[1].activeSelf);
        Assert.Equal("12 / 12", Game.Text("UI/txt_enemyHP"));
        // After the first kill, dot 1 marks the current enemy in red. Dot 0 fades to alpha 0.3,
        // checked to three decimals.
        Assert.Equal(Color.red, EnemyManager.Instance.img_ui_enemyDot[1].color);
        Assert.Equal(0.3f, EnemyManager.Instance.img_ui_enemyDot[0].color.a, 3);
    }

    [Fact]
    public void HitsTakeDamageAndFillTheBar()
    {
        Game.Start(("I_EnemyLevel", 5), ("I_EnemySpawnIndex", 5));
        Game.NextDraw(critical: false);
        Game.Tap("goTapFireEnemy");

        Assert.Equal(75 - 20, EnemyManager.Instance.i_enemyHP);
        Assert.Equal("55 / 75", Game.Text("UI/txt_enemyHP"));
        // 55 / 75 is about 0.7333, compared to four decimals because fillAmount is a float.
        Assert.Equal(55f / 75, InGameUIManager.Instance.img_enemyHPBar.fillAmount, 4);
        Assert.Equal("-20", Game.Text("UI/txt_damage"));
    }

    [Fact]
    public void CriticalMultipliesBySevenPlusTheStoreLevelAndFiveHitByFive()
    {
        Game.Start(("I_OutStoreCriticalLevel", 2));
        Game.ToughEnemy();
        Game.NextDraw(critical: true);
        EnemyManager.Instance.EnemyHit(20);
        // Store critical level 2 gives a multiplier of 7 + 2 = 9, so the 20 hit costs 180.
        Assert.Equal(10000000 - 20 * 9, EnemyManager.Instance.i_enemyHP);
        Game.Wait(0.2f);
        Assert.True(Game.Shown("UI/txt_critical"));

        SkillManager.Instance.isSkillFiveHitMode = true;
        Game.ToughEnemy();
        Game.NextDraw(critical: false);
        EnemyManager.Instance.EnemyHit(20);
        // ToughEnemy resets HP before each case. With five-hit mode on, a plain 20 hit costs 20 ×
        // 5 = 100.
        Assert.Equal(10000000 - 100, EnemyManager.Instance.i_enemyHP);

        // A critical skips the five-hit multiplier.
        Game.ToughEnemy();
        Game.NextDraw(critical: true);
        EnemyManager.Instance.EnemyHit(20);
        Assert.Equal(10000000 - 180, EnemyManager.Instance.i_enemyHP);
    }

    [Fact]
    public void EveryTenthEnemyBringsTheChestAndTheFloorRewards()
    {
        Game.Start(("I_EnemyLevel", 10), ("I_EnemySpawnIndex", 10), ("I_playerGunLevel", 100), ("I_jam", 1000));
        Game.Tap("goTapFireEnemy");
        Game.Wait(1f);
        Assert.Equal("2F", Game.Text("UI/txt_floor"));
        Game.Tap("rtBtnChestBox");
        Game.Wait(1f);

        Assert.Equal("1F Clear!", Game.Text("txt_floorClear"));
        Assert.Equal("605B", Game.Text("txt_floorRewardCoin"));
        Assert.Equal("605C", Game.Text("txt_floorRewardCoinAds"));
        var coins = Game.Data.big_coin;
        Game.Tap("btn_normalReward");
        Assert.Equal((coins + 60500).ToString(), Game.Data.big_coin.ToString());
        // The jam gains of 18 and 110 come on top of the 1000 saved.
        Assert.Equal(1000 + 18 + 110, Game.Data.i_jam);
        Game.Wait(0.5f);
        Assert.False(Game.Shown("rtPopupFloorClear"));
    }

    [Fact]
    public void TheFloorAdRewardPaysTenTimesTheCoins()
    {
        Game.Start(("I_EnemyLevel", 700), ("I_EnemySpawnIndex", 20), ("I_DungeonFloor", 70));
        // Setting the HP to 1 lets any tap kill this level-700 enemy.
        EnemyManager.Instance.i_enemyHP = 1;
        Game.Tap("goTapFireEnemy");
        Game.Wait(1f);
        Game.Tap("rtBtnChestBox");
        var coins = Game.Data.big_coin;
        var jam = Game.Data.i_jam;
        Game.Tap("rt_pu_btnAds");

        // 701 × 701 × 500 × 10 = 2,457,005,000, which is above int.MaxValue. That is why the long
        // literal 701L is used. Both sides are compared as strings, so big_coin's type doesn't
        // matter.
        Assert.Equal((coins + 701L * 701 * 500 * 10).ToString(), Game.Data.big_coin.ToString());
        Assert.Equal(jam + 701 * 100, Game.Data.i_jam);
        Assert.True(Game.Logged("Watch_RV_FloorReward"));
    }

    [Fact]
    public void TheSpawnIndexWrapsPastSeventyWhileTheLevelKeepsRising()
    {
        Game.Start(("I_EnemyLevel", 70), ("I_EnemySpawnIndex", 70), ("I_DungeonFloor", 7), ("I_playerGunLevel", 2000));
        Game.Tap("goTapFireEnemy");
        Game.Wait(0.5f);

        Assert.Equal(71, Game.Data.i_EnemyLevel);
        // The level goes from 70 to 71, but the spawn index wraps back to 1, reusing enemy 1 and
        // the first floor colour.
        Assert.Equal(1, Game.Data.i_EnemySpawnIndex);
        Assert.Equal("8F", Game.Text("UI/txt_floor"));
        Assert.True(EnemyManager.Instance.goEnemy[1].activeSelf);
        Assert.Equal(EnemyManager.Instance.colorEnemyFloor[0], Camera.main.backgroundColor);
    }

    [Fact]
    public void AFreshRunWithABetterGunStartsFurtherDown()
    {
        Game.Start(("I_gun_equiped_index", 3));
        // A save with only I_gun_equiped_index 3 starts at enemy level 31 on floor 4, not at the
        // start.
        Assert.Equal(31, Game.Data.i_EnemyLevel);
        Assert.Equal(4, Game.Data.i_DungeonFloor);
        Assert.True(EnemyManager.Instance.goEnemy[31].activeSelf);
        Assert.Equal("4F", Game.Text("UI/txt_floor"));
    }

    [Fact]
    public void TheStoreCoinLevelRaisesKillRewards()
    {
        Game.Start(("I_EnemyLevel", 4), ("I_EnemySpawnIndex", 4), ("I_OutStoreCoinLevel", 2), ("I_playerGunLevel", 100));
        Game.NextDraw(critical: false);
        EnemyManager.Instance.EnemyHit(100000);
        // Store coin level 2 on a level-4 kill pays 4400 coins on a save with none. The 100000 hit
        // guarantees the kill.
        Assert.Equal("4400", Game.Data.big_coin.ToString());
    }
}
