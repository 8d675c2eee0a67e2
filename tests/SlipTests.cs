using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>The four slips of the first commit, each through the job that shows it.</summary>
public class SlipTests : Play
{
    [Fact]
    public void Boss28ReachesItsSkill()
    {
        StartPlayed(keyStage: 40, level: 89, weapon: 9);
        ToStage(4, 40);
        Fight(150, () => Enemy(28) != null);
        SkeletonAnimation boss = Enemy(28).GetComponent<SkeletonAnimation>();
        Fight(30, () => boss.AnimationName == "ulti");
        Assert.Equal("ulti", boss.AnimationName);
        NoErrors();
    }

    [Fact]
    public void Stage60StartsItsWaves()
    {
        StartPlayed(keyStage: 60, level: 89, weapon: 9);
        ToStage(6, 60);
        Game.Wait(2.5f);
        Assert.NotEmpty(GameManager.AllEnemy);
        NoErrors();
    }

    [Fact]
    public void EndlessBoss27StandsAtX18()
    {
        StartPlayed(keyStage: 21, level: 89, weapon: 9);
        ToMap();
        Tap("btn-endless");
        Game.Wait(6);
        Fight(400, () => Enemy(27) != null);
        NoErrors();
        Assert.Equal(18, Enemy(27).transform.position.x);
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
        Assert.Equal(1, Health);
    }
}
