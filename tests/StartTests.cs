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
        Assert.Equal(1f, InGameUIManager.Instance.img_enemyHPBar.fillAmount);
        Assert.Equal("0", Game.Text("UI/txt_coin"));
        Assert.Equal("0", Game.Text("UI/txt_jam"));
        Assert.Equal("1F", Game.Text("UI/txt_floor"));
        Assert.Empty(World.Errors);
    }
}
