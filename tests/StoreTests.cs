using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Play
{
    [Fact]
    public void TheStoreStartsButAnUnpaidPurchaseGivesNothingAndRestoreIsNotOfferedHere()
    {
        Start();
        Game.Wait(0.1f);
        Assert.True(InappController.IsInitialized());
        InappController.Buy(InappController._7000gold);
        Assert.True(Logged("OnPurchaseFailed: FAIL. Product: '" + InappController._7000gold));
        Assert.Equal(0, GameManager.TotalCoin);
        InappController.RestorePurchases();
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void APaidPurchaseWhoseReceiptIsRefusedGivesNothing()
    {
        Start();
        Game.Wait(0.1f);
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
        InappController.BuySuccess(InappController._fairy);
        Assert.Equal(40000, Saved("TotalCoin"));
        Assert.Equal(1, Saved("Tinker"));
    }
}
