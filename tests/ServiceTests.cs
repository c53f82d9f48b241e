/*
 * Checks the analytics, sign-in and leaderboard log lines. Opening the game logs GameOpen and a
 * sign-in attempt. Each new highest floor is logged as Max_floor_N and sent to the floor
 * leaderboard, but nothing goes to the leaderboard before that.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void StartLogsTheOpeningAndSignsInAndANewFloorGoesToTheLeaderboard()
    {
        // This save is set up so that one tap is expected to clear the enemy and reach floor 2.
        Game.Start(("I_EnemyLevel", 10), ("I_EnemySpawnIndex", 10), ("I_playerGunLevel", 100));
        Assert.True(Game.Logged("[analytics] GameOpen"));
        Assert.True(Game.Logged("[google] sign-in: not signed in"));
        Assert.False(Game.Logged("[leaderboard]"));

        Game.Tap("goTapFireEnemy");
        Assert.Equal(2, Game.Data.i_maxFloor);
        Assert.True(Game.Logged("[analytics] Max_floor_2"));
        Assert.True(Game.Logged("[leaderboard] leaderboard_floor_ranking score 2"));
    }

    [Fact]
    public void ARunThatStartsHigherSendsItsFloorAndDungeonInDoesNotOpenTheServicesAgain()
    {
        Game.Start(("I_EnemyLevel", 10), ("I_EnemySpawnIndex", 10), ("I_playerGunLevel", 100), ("I_jam", 6000));
        Game.Tap("goTapFireEnemy");
        Game.Tap("btn_goOut");
        Game.Tap("btn_exit");
        Game.Wait(0.6f);
        Game.Tap("btn_GUN_3");
        Game.Tap("go_pu_BtnJAM");

        // After going out, buying gun 3 and restarting, the run is on dungeon floor 4, which is
        // logged as a new maximum without errors.
        Game.Restart();
        Assert.Empty(UnityEngine.World.Errors);
        Assert.Equal(4, Game.Data.i_DungeonFloor);
        Assert.True(Game.Logged("[analytics] Max_floor_4"));
        Assert.True(Game.Logged("[leaderboard] leaderboard_floor_ranking score 4"));

        Game.Tap("btn_goOut");
        Game.Tap("btn_exit");
        Game.Wait(0.6f);
        Game.Tap("btn_DungeonIn");
        Game.Wait(1.2f);
        // Entering the dungeon reloads the scene but must not log GameOpen or a sign-in a second
        // time.
        Assert.Single(Regex.Matches(Game.Log.ToString(), "GameOpen"));
        Assert.Single(Regex.Matches(Game.Log.ToString(), "sign-in"));
    }
}
