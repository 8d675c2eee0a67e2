/*
 * Checks the gold that killed enemies drop. Coins the hero touches fly to the counter and add to
 * the stage and overall totals, an untouched coin fades and vanishes, and in endless mode each
 * flying coin pays exactly once. KillForACoin fights on stage 1-1 until a coin clone exists, then
 * releases both walk buttons and returns that coin.
 */
using System.Collections.Generic;
using System.Linq;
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
    public void TouchedCoinsFlyToTheCounterAndCountForTheStageAndTheTotal()
    {
        GameObject coin = KillForACoin();
        Game.Wait(0.3f);
        GoldController[] drop = Object.FindObjectsOfType<GoldController>();
        string toward = coin.transform.position.x < Hero.transform.position.x ? "Left" : "Right";
        Game.Press(toward);
        WaitFor(() => coin.GetComponent<GoldController>().isMagnet, 3);
        Game.Release(toward);
        // The drop array is taken before the walk, so every coin present then must be destroyed
        // (== null) before the totals are read.
        WaitFor(() => drop.All(c => c == null), 2);
        // Each coin is worth 20: for example, three coins give 60 for the stage and 5 + 60 = 65
        // overall.
        Assert.Equal(20 * drop.Length, GameManager.TotalgoldStage);
        Assert.Equal(5 + 20 * drop.Length, GameManager.TotalCoin);
    }

    [Fact]
    public void ACoinLeftAloneBlinksFromFiveSecondsAndIsGoneAtEight()
    {
        GameObject coin = KillForACoin();
        // Walking away for 1 s keeps the coin from turning magnetic.
        string away = coin.transform.position.x < Hero.transform.position.x ? "Right" : "Left";
        Game.Press(away);
        Game.Wait(1);
        Game.Release(away);
        Assert.False(coin.GetComponent<GoldController>().isMagnet);
        tk2dSprite sprite = coin.GetComponent<tk2dSprite>();
        bool dimmed = false;
        // The alpha stays at 1 until about 4.8 s and drops within the next second. The coin then
        // lives until about 5.8 s and is gone by about 8.2 s, with nothing paid.
        for (float t = 1; t < 4.8f; t += Game.Frame) { Game.Wait(Game.Frame); dimmed |= sprite.color.a < 1; }
        Assert.False(dimmed);
        for (float t = 0; t < 1; t += Game.Frame) { Game.Wait(Game.Frame); dimmed |= sprite.color.a < 1; }
        Assert.True(dimmed);
        Assert.True(coin);
        Game.Wait(2.4f);
        Assert.False(coin);
        Assert.Equal(0, GameManager.TotalgoldStage);
    }

    [Fact]
    public void EveryCoinThatFliesToTheCounterPaysOnce()
    {
        StartPlayed(keyStage: 21, level: 30, weapon: 3, more: new[] { ("Dog", 1) });
        ToMap();
        Tap("btn-endless");
        Game.Wait(6);
        var flown = new HashSet<GoldController>();
        // Flying always returns false, so it never ends the fight. Each call only adds the coins
        // magnetic at that moment, and the set counts each coin once.
        bool Flying() { flown.UnionWith(Object.FindObjectsOfType<GoldController>().Where(c => c.isMagnet)); return false; }
        Fight(90, Flying);
        // Ninety more checks 0.1 s apart, 9 s in all, catch coins that start flying after the
        // fight.
        for (int i = 0; i < 90; i++) { Flying(); Game.Wait(0.1f); }
        Assert.NotEmpty(flown);
        // Each flown coin in endless mode is worth 70.
        Assert.Equal(flown.Count * 70, GameManager.TotalgoldStage);
    }
}
