/*
 * Plays stage 50 until the lose panel appears, then checks the hero's death animation, the kill
 * and coin counts, what gets saved after a short wait, and where the map and replay buttons lead.
 */
using UnityEngine;
using Spine.Unity;
using Xunit;

public class ResultTests : Play
{
    [Fact]
    public void DyingShowsTheStagesKillsAndCoinsSavesThemAndTheMapButtonLeaves()
    {
        StartPlayed(keyStage: 50, level: 1, weapon: 0, more: new[] { ("numberRate", 4), ("Key_numberkill", 7) });
        ToStage(5, 50);
        WaitFor(() => GameObject.Find("Lose panel") != null, 60);
        Assert.True(Hero.PlayerisDeath);
        Assert.Equal("die", Hero.GetComponentInChildren<SkeletonAnimation>().AnimationName);
        Assert.Equal(GameManager.numberKill.ToString(), Text("kills"));
        Assert.Equal(GameManager.TotalgoldStage.ToString(), Text("coins"));
        Game.Wait(1.1f);
        Assert.True(Logged("Ads: full-screen ad shown"));
        // numberRate is seeded as 4 and is expected to drop to 3. The saved kill total is expected
        // to be the seeded 7 plus this run's kills.
        Assert.Equal(3, Saved("numberRate"));
        Assert.Equal(7 + GameManager.numberKill, Saved("Key_numberkill"));
        Tap("btn-map");
        Game.Wait(0.1f);
        Assert.Equal("SelectMap", Engine.SceneName);
    }

    [Fact]
    public void ReplayFromTheResultsStartsTheStageAgain()
    {
        StartPlayed(keyStage: 50, level: 1, weapon: 0);
        ToStage(5, 50);
        WaitFor(() => GameObject.Find("Lose panel") != null, 60);
        Tap("btn-replay");
        Game.Wait(0.5f);
        Assert.Equal("Gameplay", Engine.SceneName);
        Assert.Null(GameObject.Find("Lose panel"));
        // Replaying clears the panel and starts the stage again at a health of 1.
        Assert.Equal(1, Health);
    }
}
