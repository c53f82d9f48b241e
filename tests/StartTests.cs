/*
 * Checks a first start and a restart. A first start shows enemy 1 at full health, a zeroed HUD on
 * floor 1F, playing music, a login count of 1 and no errors. A restart resumes the saved enemy,
 * gun level and coins, and counts a second login.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartBringsUpTheFirstEnemyWithItsHPBarAndTheHud()
    {
        Game.Start();
        Game.Wait(0.5f);

        Assert.True(EnemyManager.Instance.goEnemy[1].activeSelf);
        Assert.Equal("3 / 3", Game.Text("UI/txt_enemyHP"));
        // A fill of 1 means the HP bar is full, matching the 3 / 3 text.
        Assert.Equal(1f, InGameUIManager.Instance.img_enemyHPBar.fillAmount);
        Assert.Equal("0", Game.Text("UI/txt_coin"));
        Assert.Equal("0", Game.Text("UI/txt_jam"));
        Assert.Equal("1F", Game.Text("UI/txt_floor"));
        Assert.True(Game.Shown("UI/goTapFireEnemy"));
        Assert.False(Game.Shown("UI/goTapFireBoss"));
        Assert.Equal(1, Game.Data.i_login_count);
        Assert.True(SoundManager.Instance.bgmChannel.isPlaying);
        Assert.Empty(World.Errors);
    }

    [Fact]
    public void RestartResumesTheSave()
    {
        Game.Start();
        // Two kills reach enemy 3, and the coins they drop pay for the gun upgrade, leaving 1150
        // coins saved.
        Game.Tap("goTapFireEnemy");
        Game.Wait(0.2f);
        Game.Tap("goTapFireEnemy");
        Game.Tap("PlayerGunUpgradeUI/btn_upgrade");

        Game.Restart();

        Assert.Equal(3, Game.Data.i_EnemyLevel);
        Assert.Equal(3, Game.Data.i_EnemySpawnIndex);
        Assert.Equal(2, Game.Data.i_playerGunLevel);
        Assert.Equal("1150", Game.Data.big_coin.ToString());
        Assert.Equal(2, Game.Data.i_login_count);
        Assert.True(EnemyManager.Instance.goEnemy[3].activeSelf);
    }
}
