/*
 * Fights through stage 1 at level 20 and expects a Win panel showing 4 kills, with key_stage
 * raised to 2 both in memory and in saved values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WinTests : Play
{
    [Fact]
    public void ClearingEveryWaveWinsTheStageAndUnlocksTheNext()
    {
        StartPlayed(keyStage: 1, level: 20, weapon: 3);
        ToStage(1, 1);
        Fight(60, () => GameObject.Find("Win panel") != null);
        Game.Wait(0.5f);
        Assert.Equal("Win", Text("title"));
        Assert.Equal("4", Text("kills"));
        Assert.Equal(2, GameManager.key_stage);
        Assert.Equal(2, Saved("key_stage"));
    }
}
