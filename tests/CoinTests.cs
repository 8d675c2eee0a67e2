using UnityEngine;
using Xunit;

public class CoinTests : Play
{
    GameObject KillForACoin()
    {
        StartPlayed(level: 20, weapon: 3, more: new[] { ("Dog", 1), ("TotalCoin", 5) });
        ToStage(1, 1);
        Fight(60, () => GameObject.Find("Coin(Clone)") != null);
        Game.Release("Left");
        Game.Release("Right");
        return GameObject.Find("Coin(Clone)");
    }

    [Fact]
    public void ATouchedCoinFliesToTheCounterAndCountsForTheStageAndTheTotal()
    {
        GameObject coin = KillForACoin();
        string toward = coin.transform.position.x < Hero.transform.position.x ? "Left" : "Right";
        Game.Press(toward);
        WaitFor(() => coin.GetComponent<GoldController>().isMagnet, 3);
        Game.Release(toward);
        WaitFor(() => coin == null, 2);
        Assert.Equal(20, GameManager.TotalgoldStage);
        Assert.Equal(25, GameManager.TotalCoin);
    }

    [Fact]
    public void ACoinLeftAloneBlinksFromFiveSecondsAndIsGoneAtEight()
    {
        GameObject coin = KillForACoin();
        string away = coin.transform.position.x < Hero.transform.position.x ? "Right" : "Left";
        Game.Press(away);
        Game.Wait(1);
        Game.Release(away);
        Assert.False(coin.GetComponent<GoldController>().isMagnet);
        tk2dSprite sprite = coin.GetComponent<tk2dSprite>();
        bool dimmed = false;
        for (float t = 1; t < 4.8f; t += Game.Frame) { Game.Wait(Game.Frame); dimmed |= sprite.color.a < 1; }
        Assert.False(dimmed);
        for (float t = 0; t < 1; t += Game.Frame) { Game.Wait(Game.Frame); dimmed |= sprite.color.a < 1; }
        Assert.True(dimmed);
        Assert.True(coin);
        Game.Wait(2.4f);
        Assert.False(coin);
        Assert.Equal(0, GameManager.TotalgoldStage);
    }
}
