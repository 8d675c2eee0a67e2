/*
 * Checks the stage window on the map scene. It slides from y -6 to 0 in about 1.3 seconds, lists
 * only the chosen map's stages, and locks stages past the saved progress. It then closes back to
 * the map. A hard map follows its own progress value, and picking a stage plays a stick animation
 * before loading.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class StageWindowTests : Play
{
    [Fact]
    public void TheWindowSlidesInWithTheMapsStagesUnlockedUpToTheNewestAndCloses()
    {
        StartPlayed(keyStage: 13);
        ToMap();
        Tap("btn-select-map-2");
        // This is read right after the tap, before any wait, so it is the slide's starting
        // position.
        Assert.Equal(-6, GameObject.Find("Stage table").transform.position.y);
        Game.Wait(1.3f);
        Assert.Equal(0, GameObject.Find("Stage table").transform.position.y, 3);
        Assert.Null(GameObject.Find("btn-stage-10"));
        // With keyStage 13, stage 13 is the newest open stage. It therefore carries the active
        // Current marker, and stage 14 stays locked.
        Assert.False(Locked("btn-stage-13"));
        Assert.True(Locked("btn-stage-14"));
        Assert.True(GameObject.Find("btn-stage-13").transform.Find("Current").gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Gift"));
        Tap("btn-back");
        Game.Wait(1.3f);
        Assert.Null(GameObject.Find("btn-back"));
        Assert.Equal("SelectMap", Engine.SceneName);
    }

    [Fact]
    public void TheHardWindowUnlocksByHardProgressAndItsStageLoads()
    {
        StartPlayed(keyStage: 15, more: new[] { ("key_stageHard", 3) });
        ToMap();
        Tap("btn-switch-map");
        Tap("btn-select-map-hard-1");
        Game.Wait(1.3f);
        // Hard unlocks follow key_stageHard 3 rather than keyStage 15, so stage 4 stays locked.
        Assert.False(Locked("btn-stage-3"));
        Assert.True(Locked("btn-stage-4"));
        Tap("btn-stage-3");
        Game.Wait(0.1f);
        Assert.Equal("Loading", Engine.SceneName);
        Assert.Equal(3, GameManager.stage);
        Assert.True(GameManager.isHard);
    }

    [Fact]
    public void AStageLoadsAfterFiveAndAHalfSecondsOfTheStickAnimation()
    {
        StartPlayed();
        ToMap();
        Tap("btn-select-map-1");
        Game.Wait(1.3f);
        Tap("btn-stage-1");
        Game.Wait(0.1f);
        SkeletonAnimation stick = Find<SkeletonAnimation>("Stick");
        // The stick switches from animation2 to animation by 1.7 seconds. Loading starts by 5.4
        // seconds.
        Assert.Equal("animation2", stick.AnimationName);
        Game.Wait(1.6f);
        Assert.Equal("animation", stick.AnimationName);
        Game.Wait(3.7f);
        Assert.Equal("Loading", Engine.SceneName);
        Game.Wait(0.2f);
        Assert.Equal("Gameplay", Engine.SceneName);
    }
}
