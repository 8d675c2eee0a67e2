using UnityEngine;

/// <summary>
/// Keeps the progress a player has between runs in PlayerPrefs, one key per GameManager field.
/// </summary>
public static class SaveGameController
{
    static readonly string[] Kept =
    {
        "TotalCoin", "key_stage", "key_stageHard", "levelPlayer", "ExpEnemyDie", "indexVukhi",
        "numberHealth", "numberBigHealth", "Tinker", "Dog", "Tutorial", "key_sound", "key_music",
        "rate", "numberRate", "Key_numberkill"
    };

    public static void SaveGame()
    {
        foreach (string key in Kept)
        {
            PlayerPrefs.SetInt(key, (int)typeof(GameManager).GetField(key).GetValue(null));
        }
        for (int i = 0; i < GameManager.levelUpgrade.Length; i++)
        {
            PlayerPrefs.SetInt("levelUpgrade" + i, GameManager.levelUpgrade[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key never saved keeps the value a new player starts with.
    /// </summary>
    public static void LoadGame()
    {
        foreach (string key in Kept)
        {
            var field = typeof(GameManager).GetField(key);
            field.SetValue(null, PlayerPrefs.GetInt(key, (int)field.GetValue(null)));
        }
        for (int i = 0; i < GameManager.levelUpgrade.Length; i++)
        {
            GameManager.levelUpgrade[i] = PlayerPrefs.GetInt("levelUpgrade" + i, GameManager.levelUpgrade[i]);
        }
    }
}
