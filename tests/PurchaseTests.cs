/*
 * Exercises the in-app store through UM_InAppService.Client. Products not marked paid fail and
 * grant nothing, even on restore, while products marked with MarkPaid are granted on purchase or
 * restore and stay granted after a restart.
 */
using SA.CrossPlatform.InApp;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void UnpaidPurchasesAndRestoreGrantNothing()
    {
        Game.Start();
        Game.Tap("btn_inappStore");
        Game.Tap("btn_PKG");
        // A pending purchase puts up the screen lock, which clears after about three seconds.
        Assert.True(Game.Shown("goScreenLock"));
        Game.Tap("btn_JAM3");
        Game.Tap("btn_GUN_7");
        Game.Tap("btn_restore");

        Assert.True(Game.Logged("Purchase failed: package"));
        Assert.Equal(0, Game.Data.i_jam);
        Assert.False(AdsMode.Instance.isNoadsMode);
        Assert.False(Game.Data.is_opened_gun[7]);
        Assert.True(Game.Logged("Restore completed"));
        Game.Wait(3.1f);
        Assert.False(Game.Shown("goScreenLock"));
    }

    [Fact]
    public void PaidProductsAreGrantedThroughTheStore()
    {
        Game.Start();
        UM_InAppService.Client.MarkPaid(MyObserver.PRODUCT_PACKAGE);
        UM_InAppService.Client.MarkPaid(MyObserver.PRODUCT_JAM2);
        Game.Tap("btn_inappStore");
        Game.Tap("btn_PKG");
        Game.Tap("btn_JAM2");

        Assert.True(AdsMode.Instance.isNoadsMode);
        // The package and JAM2 add 200000 and 4000000 gems. The package also turns on no-ads mode
        // and refuses a second purchase.
        Assert.Equal(200000 + 4000000, Game.Data.i_jam);
        Assert.EndsWith("can't be tapped now", Host.Tap("btn_PKG"));
        Assert.True(Game.Logged("[billing] finished package"));

        // Gems and no-ads mode both come back from the save.
        Game.Restart();
        Assert.Equal(4200000, Game.Data.i_jam);
        Assert.True(AdsMode.Instance.isNoadsMode);
    }

    [Fact]
    public void RestoreGrantsAPaidInAppGun()
    {
        Game.Start();
        // Restoring the paid in-app gun opens gun 7 and equips it.
        UM_InAppService.Client.MarkPaid(MyObserver.PRODUCT_INAPP_GUN);
        Game.Tap("btn_inappStore");
        Game.Tap("btn_restore");

        Assert.True(Game.Data.is_opened_gun[7]);
        Assert.Equal(7, Game.Data.i_gun_equiped_index);
    }
}
