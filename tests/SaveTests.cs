/*
 * Wins stage 10 starting from 100 coins, then starts a new run from the same folder. It checks
 * that the coin total and the unlock of map 2 and stage 11, but not stage 12, carried over.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ProgressSavedByAWinIsWhatTheNextRunsMapShows()
    {
        StartPlayed(keyStage: 10, level: 89, weapon: 9, more: new[] { ("TotalCoin", 100) });
        ToStage(1, 10);
        Fight(180, () => GameObject.Find("Win panel") != null);
        Game.Wait(0.5f);
        int coins = GameManager.TotalCoin;
        Assert.True(coins > 100);

        NewRun();
        Game.Start(Folder);
        ToMap();
        Assert.NotNull(GameObject.Find("btn-select-map-2"));
        Assert.Equal(coins.ToString(), Text("coins"));
        Tap("btn-select-map-2");
        Game.Wait(1.5f);
        Assert.False(Locked("btn-stage-11"));
        Assert.True(Locked("btn-stage-12"));
    }
}
