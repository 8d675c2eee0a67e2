using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ProgressSavedInOneRunIsWhatTheNextRunLoads()
    {
        Start();
        GameManager.TotalCoin = 1234;
        GameManager.key_stage = 7;
        GameManager.key_stageHard = 3;
        GameManager.levelPlayer = 5;
        GameManager.ExpEnemyDie = 40;
        GameManager.indexVukhi = 2;
        GameManager.levelUpgrade[2] = 3;
        GameManager.numberHealth = 2;
        GameManager.numberBigHealth = 1;
        GameManager.Tinker = 1;
        GameManager.Dog = 1;
        GameManager.Tutorial = 4;
        GameManager.key_sound = 0;
        GameManager.key_music = 0;
        GameManager.rate = 1;
        GameManager.numberRate = 2;
        GameManager.Key_numberkill = 99;
        SaveGameController.SaveGame();

        NewRun();
        Game.Start(Folder);
        Assert.Equal(new[] { 1234, 7, 3, 5, 40, 2, 3, 2, 1, 1, 1, 4, 0, 0, 1, 2, 99 }, new[]
        {
            GameManager.TotalCoin, GameManager.key_stage, GameManager.key_stageHard, GameManager.levelPlayer,
            GameManager.ExpEnemyDie, GameManager.indexVukhi, GameManager.levelUpgrade[2], GameManager.numberHealth,
            GameManager.numberBigHealth, GameManager.Tinker, GameManager.Dog, GameManager.Tutorial, GameManager.key_sound,
            GameManager.key_music, GameManager.rate, GameManager.numberRate, GameManager.Key_numberkill
        });
        Assert.Equal(0, GameManager.levelUpgrade[0]);
        Assert.Equal(-1, GameManager.levelUpgrade[1]);
    }
}
