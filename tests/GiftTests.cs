/*
 * Checks the gift on the second map. Seeding Random before tapping Gift makes seed 1 give the coin
 * gift and seed 2 the item gift.
 */
using UnityEngine;
using Xunit;

public class GiftTests : Play
{
    void OpenGift(int seed)
    {
        StartPlayed(keyStage: 15, more: new[] { ("TotalCoin", 100) });
        ToMap();
        Tap("btn-select-map-2");
        Game.Wait(1.3f);
        UnityEngine.Random.InitState(seed);
        Tap("Gift");
        Game.Wait(0.1f);
    }

    [Fact]
    public void WatchingTheVideoPaysTheCoinsOfTheStageBandAndKeepsThem()
    {
        OpenGift(1);
        Assert.Equal("2000", Text("gift coins"));
        Tap("btn-watch-video");
        // 100 saved coins plus the gift's 2000.
        Assert.Equal(2100, GameManager.TotalCoin);
        Assert.Null(GameObject.Find("Gift panel"));
        Assert.Null(GameObject.Find("Gift"));
        Assert.True(Logged("Ads: rewarded video shown"));
        Assert.Equal(2100, Saved("TotalCoin"));
    }

    [Fact]
    public void DecliningTheItemGiftClosesItWithNothingGiven()
    {
        OpenGift(2);
        Assert.NotNull(GameObject.Find("Item gift 1"));
        Tap("btn-no-thanks");
        Assert.Null(GameObject.Find("Gift panel"));
        Assert.Equal(100, GameManager.TotalCoin);
    }
}
