using System.Linq;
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
        Assert.Equal(500 * 2.5f * 2, enemy.HealthMaxEnemy);
        Assert.Equal(25 / 4 * 4, enemy.damageEnemy);
    }

    [Fact]
    public void EnemiesWalkToTheHeroAndEachHitCostsTheirDamage()
    {
        StartPlayed(keyStage: 12, level: 10, weapon: 0);
        ToStage(2, 12);
        WaitFor(() => GameManager.AllEnemy.Count > 0, 3);
        GameObject enemy = GameManager.AllEnemy[0];
        float far = Mathf.Abs(enemy.transform.position.x - Hero.transform.position.x);
        float full = Hero.HealthMaxPlayer;
        WaitFor(() => Hero.HealthMaxPlayer < full, 30);
        Assert.True(Mathf.Abs(enemy.transform.position.x - Hero.transform.position.x) < far);
        int[] damages = GameManager.AllEnemy.Select(e => e.GetComponent<EnemyController>().damageEnemy).ToArray();
        Assert.Contains(full - Hero.HealthMaxPlayer, damages.Select(d => (float)d));
        Assert.Equal(1 - (full - Hero.HealthMaxPlayer) / full, Health, 3);
    }

    [Fact]
    public void OnATenthStageMoreEnemiesJoinTheBossAndItsDeathWins()
    {
        StartPlayed(keyStage: 10, level: 89, weapon: 9);
        ToStage(1, 10);
        Fight(120, () => Enemy(25) != null);
        WaitFor(() => GameManager.AllEnemy.Count(e => e && e.GetComponent<EnemyController>().typeOfEnemy < 25) >= 3, 11);
        Fight(60, () => GameObject.Find("Win panel") != null);
        Assert.True(GameManager.isBossDeath);
        Assert.Equal(11, GameManager.key_stage);
        NoErrors();
    }
}
