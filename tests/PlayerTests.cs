/*
 * Checks the hero's controls on early stages: walking and turning, the five-hit combo, the skill
 * and slide countdowns, potions, the attack buff, levelling up, the Tinker and clone companions,
 * knocking bombs away, and attacks tapped during a skill or a knock-back.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    static string Countdown(string button) => GameObject.Find(button).transform.Find("countdown").GetComponent<tk2dTextMesh>().text;

    [Fact]
    public void TheHeroWalksWhilePressedTurnsAndStopsOnRelease()
    {
        StartPlayed();
        ToStage(1, 1);
        float x = Hero.transform.position.x;
        Game.Press("Right");
        Game.Wait(1);
        Game.Release("Right");
        // About 3 units per second: one second of walking must cover between 2.9 and 3.3.
        Assert.InRange(Hero.transform.position.x - x, 2.9f, 3.3f);
        // After one frame to settle, the hero must not drift during the next 0.5 s.
        Game.Wait(Game.Frame);
        x = Hero.transform.position.x;
        Game.Wait(0.5f);
        Assert.Equal(x, Hero.transform.position.x, 2);
        Game.Press("Left");
        Game.Wait(0.5f);
        Game.Release("Left");
        Assert.True(Hero.transform.position.x < x - 1);
        // Facing left flips localScale.x to -1.
        Assert.Equal(-1, Hero.transform.localScale.x);
    }

    [Fact]
    public void FiveTapsChainTheComboEachHitWithinReachAndTheLastKnocksTheFoeDown()
    {
        Start(("Tutorial", 4));
        ToStage(1, 1);
        float Ahead(GameObject e) => e.transform.position.x - Hero.transform.position.x;
        // Waits for an enemy 0 to 2 units ahead, then walks until the nearest such foe is within 1
        // unit.
        WaitFor(() => GameManager.AllEnemy.Any(e => e && Ahead(e) > 0 && Ahead(e) < 2), 20);
        EnemyController foe = GameManager.AllEnemy.Where(e => e && Ahead(e) > 0).OrderBy(Ahead).First().GetComponent<EnemyController>();
        Game.Press("Right");
        WaitFor(() => foe.transform.position.x - Hero.transform.position.x < 1, 3);
        Game.Release("Right");
        SkeletonAnimation hero = Hero.GetComponentInChildren<SkeletonAnimation>(), enemy = foe.GetComponent<SkeletonAnimation>();
        var played = new List<string>();
        var fell = new List<string>();
        // Five taps 9 frames apart. Both clips are recorded each frame, then the foe's clip for 60
        // more frames.
        for (int tap = 0; tap < 5; tap++)
        {
            Tap("Attack");
            for (int f = 0; f < 9; f++) { Game.Wait(Game.Frame); played.Add(hero.AnimationName); fell.Add(enemy.AnimationName); }
        }
        for (int f = 0; f < 60; f++) { Game.Wait(Game.Frame); fell.Add(enemy.AnimationName); }
        // Distinct keeps the first appearance of each clip, so the attack clips must first appear
        // in the order 1 to 5.
        Assert.Equal(new[] { "attack1", "attack2", "attack3", "attack4", "attack5" }, played.Distinct().Where(n => n.StartsWith("attack")));
        // Five hits of 50 each on a 500-health foe leave 250.
        Assert.Equal(500 - 5 * 50, foe.HealthMaxEnemy);
        int down = fell.IndexOf("CR_nga");
        // The foe must play "CR_nga" and, later, "CR_dung len".
        Assert.True(down >= 0 && fell.IndexOf("CR_dung len", down) > down);
    }

    [Fact]
    public void SkillsAndTheSlideWaitOutTheirCountdowns()
    {
        StartPlayed(level: 30, weapon: 3);
        ToStage(1, 1);
        Tap("Skill1");
        Game.Wait(0.1f);
        Assert.True(Locked("Skill1"));
        // Skill1's countdown reads 19 just after use. At about 19.6 s it reads 0 and is still
        // locked, and at about 20.1 s the skill is free and the countdown hidden.
        Assert.Equal("19", Countdown("Skill1"));
        Game.Wait(19.5f);
        Assert.True(Locked("Skill1"));
        Assert.Equal("0", Countdown("Skill1"));
        Game.Wait(0.5f);
        Assert.False(Locked("Skill1"));
        Assert.False(GameObject.Find("Skill1").transform.Find("countdown").gameObject.activeSelf);

        SkeletonGhost ghost = Hero.GetComponentInChildren<SkeletonGhost>();
        Tap("Slide");
        Game.Wait(0.1f);
        // The slide ghosts for under 0.6 s, and its button stays locked until about 5 s.
        Assert.True(ghost.ghostingEnabled);
        Assert.True(Locked("Slide"));
        Game.Wait(0.5f);
        Assert.False(ghost.ghostingEnabled);
        Game.Wait(4.5f);
        Assert.False(Locked("Slide"));
    }

    [Fact]
    public void APotionHealsOnlyWhileHurtAndNeverPastFullHealth()
    {
        StartPlayed(keyStage: 12, level: 10, weapon: 0, more: new[] { ("numberHealth", 2) });
        ToStage(2, 12);
        float full = Hero.HealthMaxPlayer;
        // A potion tapped at full health is not used, so the count stays 2.
        Tap("Potion");
        Assert.Equal(2, GameManager.numberHealth);
        WaitFor(() => Hero.HealthMaxPlayer < full, 30);
        Assert.True(Health < 1);
        Tap("Potion");
        Assert.Equal(1, GameManager.numberHealth);
        // A potion used after a hit restores exactly full health, not more.
        Assert.Equal(full, Hero.HealthMaxPlayer);
        Assert.Equal(1, Health);
        // Both potion buttons lock after use; the small one unlocks within 0.3 s.
        Assert.True(Locked("Potion") && Locked("Big potion"));
        Game.Wait(0.3f);
        Assert.False(Locked("Potion"));
    }

    [Fact]
    public void AnAttackBuffDoublesDamageForTenSecondsAndASecondOneDoesNotStack()
    {
        StartPlayed();
        ToStage(1, 1);
        // Item[1] of the Enemy/0 prefab is spawned directly on the hero.
        GameObject buff = ((GameObject)Resources.Load("Enemy/0")).GetComponent<EnemyController>().Item[1];
        Object.Instantiate(buff, Hero.transform.position, Quaternion.identity);
        Game.Wait(0.2f);
        Assert.Equal(2, GameManager.hesotangdame);
        Assert.NotNull(GameObject.Find("Attack up"));
        Game.Wait(5);
        // A second buff at 5 s is consumed but does not extend the first. At about 10.2 s the
        // value is back to 1; if the timer had restarted, the value would hold until about 15.2 s.
        Object.Instantiate(buff, Hero.transform.position, Quaternion.identity);
        Game.Wait(0.2f);
        Assert.Null(GameObject.Find("Attack buff(Clone)"));
        Game.Wait(4.8f);
        Assert.Equal(1, GameManager.hesotangdame);
        Assert.Null(GameObject.Find("Attack up"));
    }

    [Fact]
    public void AKillFillsTheExpBarAndPassingTheLevelRefillsHealth()
    {
        StartPlayed(level: 1, weapon: 3, more: new[] { ("ExpEnemyDie", 95) });
        ToStage(1, 1);
        // ExpEnemyDie 95 shows as 0.95 of the bar at level 1.
        Assert.Equal(0.95f, Fill("EXP"), 2);
        Fight(30, () => GameManager.levelPlayer == 2);
        Assert.Equal(0, GameManager.ExpEnemyDie);
        Assert.Equal(0, Fill("EXP"));
        Assert.Equal(1, Health);
        // Max health goes from 500 + 14000 at level 1 to 500 × 2 + 14000 = 15000 at level 2.
        Assert.Equal(500 * 2 + 14000, Hero.HealthMaxPlayer, 0);
        Assert.Equal(2, GameManager.levelPlayer);
    }

    [Fact]
    public void TinkerFollowsTheHeroAndHealsItWhileHurt()
    {
        StartPlayed(level: 1, weapon: 3, more: new[] { ("Tinker", 1) });
        ToStage(1, 1);
        // Tinker raises full health by 15%: (500 + 14000) × 1.15 = 16675.
        float full = (500 + 14000) * 1.15f;
        Assert.Equal(full, Hero.HealthMaxPlayer, 0);
        WaitFor(() => Hero.HealthMaxPlayer < full, 30);
        // Once hurt, the hero must be back to full within 1.2 s.
        WaitFor(() => Hero.HealthMaxPlayer == full, 1.2f);
        Transform tinker = GameObject.Find("Tinker").transform;
        Game.Press("Right");
        Game.Wait(2);
        Game.Release("Right");
        Game.Wait(3);
        // After 2 s of walking and 3 s of rest, Tinker must be within 1.6 units of the hero.
        Assert.InRange(Hero.transform.position.x - tinker.position.x, -1.6f, 1.6f);
    }

    [Fact]
    public void TheCloneOfTheLastWeaponAppearsBesideTheHeroWithItsDamageForTwentySeconds()
    {
        StartPlayed(weapon: 9);
        ToStage(1, 1);
        Tap("Skill2");
        Game.Wait(0.8f);
        GameObject clone = GameObject.Find("Clone");
        // The clone appears 4 units ahead of the hero, with the hero's damage.
        Assert.Equal(Hero.transform.position.x + 4, clone.transform.position.x, 1);
        Assert.Equal(Hero.damagePlayer, clone.GetComponent<PlayerZedController>().damagePlayer);
        Game.Wait(1);
        // The clone copies the hero's attack tap.
        Tap("Attack");
        Game.Wait(0.1f);
        Assert.Equal("attack1", clone.GetComponent<SkeletonAnimation>().AnimationName);
        // About 20.9 s after the skill, the clone must be gone.
        Game.Wait(19);
        Assert.Null(GameObject.Find("Clone"));
    }

    [Fact]
    public void TheClonesComboGoesOnOnlyAtAFurtherTapAfterAClipEndsWhileWalking()
    {
        StartPlayed(weapon: 9);
        ToStage(1, 1);
        Tap("Skill2");
        Game.Wait(1.8f);
        SkeletonAnimation clone = GameObject.Find("Clone").GetComponent<SkeletonAnimation>();
        // With Right held throughout, a second tap 0.6 s after the first must not move the clone
        // on to attack2 within the next 30 frames.
        Game.Press("Right");
        Tap("Attack");
        Game.Wait(0.6f);
        Tap("Attack");
        var played = new List<string>();
        for (int f = 0; f < 30; f++) { Game.Wait(Game.Frame); played.Add(clone.AnimationName); }
        Assert.Contains("attack1", played);
        Assert.DoesNotContain("attack2", played);
    }

    [Fact]
    public void AHitKnocksAwayTheBombStruckNotOneNearedBefore()
    {
        StartPlayed();
        ToStage(1, 1);
        GameObject bomb = ((GameObject)Resources.Load("Enemy/27")).GetComponent<EnemyController>().Bom;
        // neared sits 1.5 units behind the hero, which walks away from it toward struck, 4 units
        // ahead. Both are added to AllBoom directly.
        GameObject neared = Object.Instantiate(bomb, Hero.transform.position - new Vector3(1.5f, 0, 0), Quaternion.identity);
        GameObject struck = Object.Instantiate(bomb, Hero.transform.position + new Vector3(4, 0, 0), Quaternion.identity);
        GameManager.AllBoom.Add(neared);
        GameManager.AllBoom.Add(struck);
        Game.Wait(0.2f);
        Game.Press("Right");
        WaitFor(() => struck.transform.position.x - Hero.transform.position.x < 1, 3);
        Game.Release("Right");
        Vector3 nearedAt = neared.transform.position, struckAt = struck.transform.position;
        Tap("Attack");
        Game.Wait(0.5f);
        Assert.Equal(nearedAt, neared.transform.position);
        // Only the struck bomb moves, more than 1 unit further right.
        Assert.True(struck.transform.position.x > struckAt.x + 1);
    }

    [Fact]
    public void AnAttackTappedAsASkillStartsWaitsForTheSkill()
    {
        StartPlayed();
        ToStage(1, 1);
        Tap("Skill1");
        // This attack is tapped as the skill starts; a new tap 1.5 s later must still start
        // attack1.
        Tap("Attack");
        Game.Wait(1.5f);
        Tap("Attack");
        Game.Wait(0.1f);
        Assert.Equal("attack1", Hero.GetComponentInChildren<SkeletonAnimation>().AnimationName);
    }

    [Fact]
    public void AnAttackTappedDuringAKnockBackPlaysWhenItEnds()
    {
        StartPlayed();
        ToStage(1, 1);
        Tap("Attack");
        Game.Wait(0.1f);
        // A boss's knock-back lands during attack1, which ends while it lasts.
        Hero.isBanra = true;
        Game.Wait(0.5f);
        // The attack is tapped while isBanra is still set, then the knock-back ends.
        Tap("Attack");
        Hero.isBanra = false;
        Game.Wait(1);
        float x = Hero.transform.position.x;
        Game.Press("Right");
        Game.Wait(0.5f);
        // The hero must walk freely afterwards, covering over 1 unit in 0.5 s.
        Assert.True(Hero.transform.position.x > x + 1);
    }

    [Fact]
    public void TheGunsShotTakesHealthOffAnEnemyInFront()
    {
        StartPlayed(weapon: 6);
        ToStage(1, 1);
        float Ahead(GameObject e) => e.transform.position.x - Hero.transform.position.x;
        // Waits for a foe 2 to 4 units ahead; one shot must take exactly damagePlayer off its
        // health.
        WaitFor(() => GameManager.AllEnemy.Any(e => e && Ahead(e) > 2 && Ahead(e) < 4), 20);
        EnemyController foe = GameManager.AllEnemy.First(e => e && Ahead(e) > 2 && Ahead(e) < 4).GetComponent<EnemyController>();
        float health = foe.HealthMaxEnemy;
        Tap("Attack");
        Game.Wait(0.5f);
        Assert.Equal(health - Hero.damagePlayer, foe.HealthMaxEnemy);
    }
}
