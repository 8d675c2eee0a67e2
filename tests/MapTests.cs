/*
 * Checks map selection: which maps open for the saved progress in each mode, the counts shown, the
 * two tutorial steps that lock buttons and set the weapon, and the way back to the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play
{
    [Fact]
    public void MapsUnlockByProgressInEachModeAndShowTheCounts()
    {
        // Easy progress 25 opens maps up to 3 plus endless; hard progress 12 opens hard maps up to
        // 2.
        StartPlayed(keyStage: 25, more: new[] { ("key_stageHard", 12), ("TotalCoin", 900), ("numberHealth", 3), ("numberBigHealth", 2) });
        ToMap();
        Assert.NotNull(GameObject.Find("btn-select-map-3"));
        Assert.Null(GameObject.Find("btn-select-map-4"));
        Assert.NotNull(GameObject.Find("btn-endless"));
        Assert.Equal("900", Text("coins"));
        Assert.Equal("3", Text("potions"));
        Assert.Equal("2", Text("big potions"));
        Assert.NotNull(GameObject.Find("to hard"));
        Tap("btn-switch-map");
        Assert.True(GameManager.isHard);
        Assert.Null(GameObject.Find("btn-select-map-1"));
        Assert.NotNull(GameObject.Find("btn-select-map-hard-2"));
        Assert.Null(GameObject.Find("btn-select-map-hard-3"));
        Assert.NotNull(GameObject.Find("to easy"));
    }

    [Fact]
    public void TheTutorialLeadsANewPlayerToMapOneWithTheTrainingWeapon()
    {
        Start();
        ToMap();
        Assert.True(Locked("btn-go-shop"));
        Assert.True(Locked("btn-return-menu"));
        // A new player gets weapon 4 at upgrade level 5.
        Assert.Equal(4, GameManager.indexVukhi);
        Assert.Equal(5, GameManager.levelUpgrade[4]);
        Transform hand = GameObject.Find("Hand(Clone)").transform;
        var heights = new System.Collections.Generic.List<float>();
        // Over 30 frames, the hand must bob between about 3.2 and 3.5 in height, checked to one
        // decimal place.
        for (int i = 0; i < 30; i++) { Game.Wait(Game.Frame); heights.Add(hand.position.y); }
        Assert.Equal(3.2f, heights.Min(), 1);
        Assert.Equal(3.5f, heights.Max(), 1);
    }

    [Fact]
    public void AfterTheFirstStageTheTutorialGoesThroughTheShopToStageTwo()
    {
        // At tutorial step 1 with stage 2 reached, weapon 4's level must be back at -1 and weapon
        // 0 must be equipped.
        Start(("Tutorial", 1), ("key_stage", 2), ("levelUpgrade4", 5));
        ToMap();
        Assert.True(Locked("btn-select-map-1"));
        Assert.Equal(0, GameManager.indexVukhi);
        Assert.Equal(-1, GameManager.levelUpgrade[4]);
        Tap("btn-go-shop");
        Game.Wait(0.5f);
        Assert.Equal("shop", Engine.SceneName);
        Tap("btn-back");
        Game.Wait(0.5f);
        Assert.Equal("SelectMap", Engine.SceneName);
        // Going to the shop and back saves tutorial step 2.
        Assert.Equal(2, Saved("Tutorial"));
        Tap("btn-select-map-1");
        Game.Wait(1.5f);
        // At this step only stage 2 is open on map 1.
        Assert.False(Locked("btn-stage-2"));
        Assert.True(Locked("btn-stage-1"));
    }

    [Fact]
    public void TheMenuButtonGoesBack()
    {
        StartPlayed();
        ToMap();
        Tap("btn-return-menu");
        Game.Wait(0.3f);
        Assert.Equal("Menu", Engine.SceneName);
    }
}
