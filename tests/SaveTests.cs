using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    static GameDataManager NewDataManager()
    {
        var go = new GameObject("GameDataManager");
        go.SetActive(false);
        var gdm = go.AddComponent<GameDataManager>();
        gdm.is_opened_gun = new bool[9];
        go.SetActive(true);
        return gdm;
    }

    [Fact]
    public void SavedValuesComeBackInAFreshDataManager()
    {
        World.Clear();
        ObscuredPrefs.FilePath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        var gdm = NewDataManager();
        gdm.big_coin = new ScottGarland.BigInteger("123456789012345678901234");
        gdm.i_jam = 77;
        gdm.DataSaveCoinJam();
        gdm.i_playerGunLevel = 5;
        gdm.DataSaveGunLv();

        ObscuredPrefs.FilePath = ObscuredPrefs.FilePath;
        var fresh = NewDataManager();
        Assert.Equal("123456789012345678901234", fresh.big_coin.ToString());
        Assert.Equal(77, fresh.i_jam);
        Assert.Equal(5, fresh.i_playerGunLevel);
        Assert.True(fresh.is_opened_gun[0]);
    }
}
