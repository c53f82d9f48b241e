/*
 * Checks that each DataSave group method writes its fields, so that a fresh GameDataManager after
 * Game.Restart reads them back. Also checks that DataRESET returns saved values, the opened guns
 * and the ad modes to their starting state.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SavedValuesComeBackInAFreshDataManager()
    {
        Game.Start();
        // A 24-digit coin total checks that the big number survives the save as text. Its HUD
        // label is 123U, since 24 digits map to the letter U.
        Game.Data.big_coin = new ScottGarland.BigInteger("123456789012345678901234");
        Game.Data.i_jam = 77;
        Game.Data.DataSaveCoinJam();
        Game.Data.i_playerGunLevel = 5;
        Game.Data.i_assistCannonLevel = 3;
        Game.Data.DataSaveGunLv();
        Game.Data.i_skillLeadershipLv = 2;
        Game.Data.DataSaveSkill();
        Game.Data.i_OutStoreCoinLevel = 4;
        Game.Data.is_opened_gun[3] = true;
        Game.Data.DataSaveOutstore();

        Game.Restart();
        Assert.Equal("123456789012345678901234", Game.Data.big_coin.ToString());
        Assert.Equal("123U", Game.Text("UI/txt_coin"));
        Assert.Equal(77, Game.Data.i_jam);
        Assert.Equal(5, Game.Data.i_playerGunLevel);
        Assert.Equal(3, Game.Data.i_assistCannonLevel);
        Assert.Equal(2, Game.Data.i_skillLeadershipLv);
        Assert.Equal(4, Game.Data.i_OutStoreCoinLevel);
        // Gun 0 is expected to be open even though only gun 3 was set.
        Assert.True(Game.Data.is_opened_gun[0]);
        Assert.True(Game.Data.is_opened_gun[3]);
    }

    [Fact]
    public void DataResetPutsEverySavedValueBackToItsStart()
    {
        // Game.Start takes key and value pairs for the save, so the reset has non-default values
        // to undo.
        Game.Start(("I_jam", 500), ("I_playerGunLevel", 7), ("I_OutStoreDMGLevel", 2), ("IsTutorialOnce", true), ("Is_opened_gun_2", true));
        // Auto and double modes are switched on first, so the reset must clear them too.
        Game.Tap("btn_AutoMode");
        Game.Tap("btn_doubleMode");
        Game.Data.DataRESET();

        Game.Restart();
        Assert.Equal(0, Game.Data.i_jam);
        Assert.Equal(1, Game.Data.i_playerGunLevel);
        Assert.Equal(0, Game.Data.i_OutStoreDMGLevel);
        Assert.False(Game.Data.isTutorialOnce);
        Assert.False(Game.Data.is_opened_gun[2]);
        Assert.False(AdsMode.Instance.isTimeDoubleMode);
        Assert.False(AdsMode.Instance.isAutoShootMode);
    }
}
