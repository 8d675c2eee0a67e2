/*
 * Exercises in-app purchases: a shop buy that the store reports as failed, a paid purchase whose
 * receipt is refused, and direct BuySuccess calls that grant coins or the fairy and save them.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Play
{
    [Fact]
    public void TheShopsBuyComesBackUnpaidAndGivesNothingAndRestoreIsNotOfferedHere()
    {
        Start(("Tutorial", 4));
        ToMap();
        Tap("btn-go-shop");
        Game.Wait(0.5f);
        Assert.Equal("shop", Engine.SceneName);
        Tap("btn-buy-fairy");
        Assert.True(Logged("OnPurchaseFailed: FAIL. Product: '" + InappController._fairy));
        Assert.Equal(0, GameManager.Tinker);
        Tap("btn-buy-7000");
        Game.Wait(0.1f);
        Assert.Equal("0", Text("coins"));
        Tap("btn-restore");
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void APaidPurchaseWhoseReceiptIsRefusedGivesNothing()
    {
        Start();
        Game.Wait(0.1f);
        // The next purchase comes back paid, so the failure seen here comes from the receipt check
        // rather than from the payment.
        FakeStore.PayNextPurchase();
        InappController.Buy(InappController._90000gold);
        Assert.True(Logged("Invalid receipt, not unlocking content"));
        Assert.True(Logged("Popup: Error! Payment failed!!!"));
        Assert.Equal(0, GameManager.TotalCoin);
    }

    [Fact]
    public void BuySuccessPaysTheCoinsOrTheFairyAndSavesThem()
    {
        Start();
        InappController.BuySuccess(InappController._40000gold);
        InappController.BuySuccess(InappController._fairy);
        // The fairy is bought twice, yet Tinker is still saved as 1, so a repeat purchase does not
        // stack.
        InappController.BuySuccess(InappController._fairy);
        Assert.Equal(40000, Saved("TotalCoin"));
        Assert.Equal(1, Saved("Tinker"));
    }
}
