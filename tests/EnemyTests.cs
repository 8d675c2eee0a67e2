/*
 * Drives stages through the Play helpers to check enemies: hard-mode stats, walking to and hitting
 * the hero, the enemies joining a stage-10 boss, recovery after a knock-down, the clone skill, and
 * bosses 26 to 28. Each test starts from saved progress with a chosen level and weapon, enters a
 * stage, then polls game state per frame or through WaitFor and Fight until a condition holds.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void HardModeDoublesEnemyHealthByStageButNotItsDamage()
    {
        StartPlayed(keyStage: 15, more: new[] { ("key_stageHard", 4) });
        ToMap();
        Tap("btn-switch-map");
        Tap("btn-select-map-hard-1");
        Game.Wait(1.3f);
        Tap("btn-stage-4");
        Game.Wait(6);
        WaitFor(() => Enemy(0) != null, 5);
        EnemyController enemy = Enemy(0).GetComponent<EnemyController>();
        // Expected health is 500 × 2.5 × 2 = 2500, while the damage check below has no such
        // doubling.
        Assert.Equal(500 * 2.5f * 2, enemy.HealthMaxEnemy);
        // Integer division: 25 / 4 = 6, and times 4 gives 24.
        Assert.Equal(25 / 4 * 4, enemy.damageEnemy);
    }

    [Fact]
    public void EnemiesWalkToTheHeroAndEachHitCostsTheirDamage()
    {
        StartPlayed(keyStage: 12, level: 10, weapon: 0);
        ToStage(2, 12);
        WaitFor(() => GameManager.AllEnemy.Count > 0, 3);
        GameObject enemy = GameManager.AllEnemy[0];
        // The starting gap is kept so the test can check that the enemy came closer by the time
        // the hero is first hurt.
        float far = Mathf.Abs(enemy.transform.position.x - Hero.transform.position.x);
        float full = Hero.HealthMaxPlayer;
        WaitFor(() => Hero.HealthMaxPlayer < full, 30);
        Assert.True(Mathf.Abs(enemy.transform.position.x - Hero.transform.position.x) < far);
        int[] damages = GameManager.AllEnemy.Select(e => e.GetComponent<EnemyController>().damageEnemy).ToArray();
        // The first loss of health must equal the damage of one of the enemies present.
        Assert.Contains(full - Hero.HealthMaxPlayer, damages.Select(d => (float)d));
        // Health is the hero's fraction of full health: for example, a loss of 100 from 1000 gives
        // 0.9, checked to three places.
        Assert.Equal(1 - (full - Hero.HealthMaxPlayer) / full, Health, 3);
    }

    [Fact]
    public void OnATenthStageMoreEnemiesJoinTheBossAndItsDeathWins()
    {
        StartPlayed(keyStage: 10, level: 89, weapon: 9);
        ToStage(1, 10);
        Fight(120, () => Enemy(25) != null);
        // Types below 25 are the ordinary enemies; at least three of them must be alive within 11
        // s after boss type 25 appears.
        WaitFor(() => GameManager.AllEnemy.Count(e => e && e.GetComponent<EnemyController>().typeOfEnemy < 25) >= 3, 11);
        Fight(60, () => GameObject.Find("Win panel") != null);
        Assert.True(GameManager.isBossDeath);
        // Winning stage 10 moves the saved progress from 10 to 11.
        Assert.Equal(11, GameManager.key_stage);
        NoErrors();
    }

    [Fact]
    public void AKnockedDownEnemyComesBackToTheHeroAndIsHitAgain()
    {
        StartPlayed(keyStage: 12, level: 10, weapon: 0, more: new[] { ("levelUpgrade0", 0) });
        ToStage(2, 12);
        // Waits until some enemy is within 1.5 units of the hero, so that taps can reach it.
        WaitFor(() => GameManager.AllEnemy.Any(e => e && Mathf.Abs(e.transform.position.x - Hero.transform.position.x) < 1.5f), 20);
        // Returns the current clip name, or an empty string when none is set.
        string Clip(GameObject e) => e.GetComponent<SkeletonAnimation>().AnimationName ?? "";
        GameObject down = null;
        // Attacks every 0.1 s, up to 100 times, until some enemy plays a clip whose name ends in
        // "nga".
        for (int i = 0; i < 100 && down == null; i++)
        {
            Tap("Attack");
            Game.Wait(0.1f);
            down = GameManager.AllEnemy.FirstOrDefault(e => e && Clip(e).EndsWith("nga"));
        }
        // The same enemy must reach a clip containing "dung" within 5 s.
        WaitFor(() => Clip(down).Contains("dung"), 5);
        EnemyController enemy = down.GetComponent<EnemyController>();
        float health = enemy.HealthMaxEnemy;
        // Up to 40 taps 0.25 s apart, 10 s in all, stopping as soon as its health drops.
        for (int i = 0; i < 40 && enemy.HealthMaxEnemy == health; i++)
        {
            Tap("Attack");
            Game.Wait(0.25f);
        }
        Assert.True(enemy.HealthMaxEnemy < health);
    }

    [Fact]
    public void WithTheCloneOutEnemiesKeepHittingTheHero()
    {
        StartPlayed(keyStage: 12, level: 10, weapon: 9);
        ToStage(2, 12);
        // With weapon 9, Skill2 brings out the object named Clone.
        Tap("Skill2");
        Game.Wait(1);
        Assert.NotNull(GameObject.Find("Clone"));
        float full = Hero.HealthMaxPlayer;
        WaitFor(() => Hero.HealthMaxPlayer < full, 15);
        NoErrors();
    }

    [Fact]
    public void ABossStandsOnTheGroundWithinTheCombosReach()
    {
        StartPlayed(keyStage: 20, level: 89, weapon: 0);
        ToStage(2, 20);
        // Boss 26 of stage 20. Once it exists, the fight goes on until its health drops.
        Fight(120, () => Enemy(26) != null);
        EnemyController boss = Enemy(26).GetComponent<EnemyController>();
        float health = boss.HealthMaxEnemy;
        Fight(60, () => boss.HealthMaxEnemy < health);
        Assert.True(boss.HealthMaxEnemy < health);
    }

    [Fact]
    public void Boss27sBombTakesItsDamageOffTheHeroItTouchesAndItsLaserIsDrawnOnTheEffectLayer()
    {
        StartPlayed(keyStage: 30, level: 89, weapon: 9);
        ToStage(3, 30);
        Fight(200, () => Enemy(27) != null);
        // Count(e => e) uses the bool conversion, so destroyed or null entries are left out; one
        // live enemy means only the boss remains.
        WaitFor(() => GameManager.AllEnemy.Count(e => e) == 1, 100);
        EnemyController boss = Enemy(27).GetComponent<EnemyController>();
        var drops = new List<float>();
        // Records the hero's health loss in each of 300 frames; one of these losses must equal the
        // boss's damage exactly.
        for (int f = 0; f < 300; f++)
        {
            float health = Hero.HealthMaxPlayer;
            Game.Wait(Game.Frame);
            drops.Add(health - Hero.HealthMaxPlayer);
        }
        Assert.Contains(boss.damageEnemy, drops);

        // Farther than 13 the boss aims its laser, drawn on the effect layer.
        Game.Press("Left");
        WaitFor(() => GameObject.Find("Laser(Clone)") != null, 10);
        // The sorting is read one frame after the laser first appears.
        Game.Wait(Game.Frame);
        LineRenderer laser = Find<LineRenderer>("Laser(Clone)");
        Assert.Equal(("Effect", 5), (laser.sortingLayerName, laser.sortingOrder));
    }

    [Fact]
    public void Boss28sShotTakesItsDamageOffTheHeroItTouches()
    {
        StartPlayed(keyStage: 40, level: 89, weapon: 9);
        ToStage(4, 40);
        Fight(300, () => Enemy(28) != null);
        EnemyController boss = Enemy(28).GetComponent<EnemyController>();
        bool hurtByShot = false;
        for (int f = 0; f < 1500 && !hurtByShot; f++)
        {
            // Shots alive before the frame are listed first, so that a shot destroyed during it
            // compares equal to null afterwards.
            HitController[] shots = Object.FindObjectsOfType<HitController>().Where(s => s.gameObject.name == "Boss projectile(Clone)").ToArray();
            float health = Hero.HealthMaxPlayer;
            Game.Wait(Game.Frame);
            // A hit counts only when the frame's loss equals the boss's damage and one of the
            // listed shots was destroyed in that frame; up to 1500 frames are tried.
            hurtByShot = health - Hero.HealthMaxPlayer == boss.damageEnemy && shots.Any(s => s == null);
        }
        Assert.True(hurtByShot);
    }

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
        // At least one enemy must exist 2.5 s after entering stage 60.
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
        // The endless-mode boss 27 must stand exactly at x = 18.
        Assert.Equal(18, Enemy(27).transform.position.x);
    }
}
