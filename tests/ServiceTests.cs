using Xunit;

public class ServiceTests
{
    [Fact]
    public void StartLogsTheOpeningAndSignsInAndANewFloorGoesToTheLeaderboard()
    {
        Game.Start(("I_EnemyLevel", 10), ("I_EnemySpawnIndex", 10), ("I_playerGunLevel", 100));
        Assert.True(Game.Logged("[analytics] GameOpen"));
        Assert.True(Game.Logged("[google] sign-in: not signed in"));
        Assert.False(Game.Logged("[leaderboard]"));

        Game.Tap("goTapFireEnemy");
        Assert.Equal(2, Game.Data.i_maxFloor);
        Assert.True(Game.Logged("[analytics] Max_floor_2"));
        Assert.True(Game.Logged("[leaderboard] leaderboard_floor_ranking score 2"));
    }
}
