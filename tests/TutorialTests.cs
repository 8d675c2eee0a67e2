/*
 * Walks through the first stage's tutorial. Each step shows a numbered hand hint and changes which
 * controls are locked, and number_tutorial advances from 0 to 6 as the player walks left, walks
 * right, attacks, uses both skills and slides. Enemies appear only after the last step. Winning
 * the stage then sets Tutorial to 1 and opens stage 2.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
    /// <summary>
    /// True when the hint object for the given step exists in the scene.
    /// </summary>
    static bool Shown(int hand) => GameObject.Find("Hand " + hand) != null;

    [Fact]
    public void SixStepsFromWalkingToSlideThenTheWavesAndTheFirstWinEndsIt()
    {
        Start();
        ToStage(1, 1);
        Assert.Equal(4, GameManager.indexVukhi);
        Assert.True(Locked("Attack") && Locked("Skill1") && Locked("Skill2") && Locked("Slide"));
        Assert.True(Shown(0));
        Transform hand = GameObject.Find("Hand 0").transform;
        var xs = new System.Collections.Generic.List<float>();
        // Sampling 24 frames captures the hint's sideways sweep, which is expected to span x from
        // about -8 to -7.
        for (int i = 0; i < 24; i++) { Game.Wait(Game.Frame); xs.Add(hand.position.x); }
        Assert.Equal(-8, System.Linq.Enumerable.Min(xs), 0);
        Assert.Equal(-7, System.Linq.Enumerable.Max(xs), 0);

        Game.Press("Left");
        Game.Wait(0.6f);
        Game.Release("Left");
        Assert.Equal(1, GameManager.number_tutorial);
        Assert.True(Shown(1));
        Game.Press("Right");
        Game.Wait(0.6f);
        Game.Release("Right");
        Assert.Equal(2, GameManager.number_tutorial);
        Assert.False(Locked("Attack"));
        Transform bob = GameObject.Find("Hand 2").transform;
        var ys = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 30; i++) { Game.Wait(Game.Frame); ys.Add(bob.position.y); }
        // Over 30 frames, the attack hint is expected to bob about 0.3 units up and down.
        Assert.Equal(0.3f, System.Linq.Enumerable.Max(ys) - System.Linq.Enumerable.Min(ys), 1);
        Tap("Attack");
        Assert.Equal(3, GameManager.number_tutorial);
        Assert.True(Locked("Attack"));
        Game.Wait(0.6f);
        Tap("Skill1");
        Game.Wait(1);
        Assert.Equal(4, GameManager.number_tutorial);
        Assert.True(Shown(4));
        Tap("Skill2");
        Game.Wait(1);
        Assert.Equal(5, GameManager.number_tutorial);
        Assert.True(Locked("Skill2"));
        // No enemies exist until the slide step finishes, and then they appear.
        Assert.Empty(GameManager.AllEnemy);
        Tap("Slide");
        Game.Wait(0.5f);
        Assert.Equal(6, GameManager.number_tutorial);
        Assert.NotEmpty(GameManager.AllEnemy);
        Assert.False(Locked("Attack") || Locked("Skill1") || Locked("Skill2"));

        Fight(60, () => GameObject.Find("Win panel") != null);
        Assert.Equal(1, GameManager.Tutorial);
        Assert.Equal(2, GameManager.key_stage);
    }
}
