/*
 * Copies the progress held in GameManager's static fields to PlayerPrefs and back. SaveGame writes
 * each field as an int under a key of the same name, plus one key per levelUpgrade slot, then
 * flushes. LoadGame reads the same keys and falls back to each field's current value, so it should
 * run while the fields still hold their starting values: a missing key leaves whatever the field
 * holds at that moment.
 */
using UnityEngine;

/// <summary>
/// Keeps the progress a player has between runs in PlayerPrefs, one key per GameManager field.
/// </summary>
public static class SaveGameController
{
    public static void SaveGame()
    {
        PlayerPrefs.SetInt("TotalCoin", GameManager.TotalCoin);
        PlayerPrefs.SetInt("key_stage", GameManager.key_stage);
        PlayerPrefs.SetInt("key_stageHard", GameManager.key_stageHard);
        PlayerPrefs.SetInt("levelPlayer", GameManager.levelPlayer);
        PlayerPrefs.SetInt("ExpEnemyDie", GameManager.ExpEnemyDie);
        PlayerPrefs.SetInt("indexVukhi", GameManager.indexVukhi);
        PlayerPrefs.SetInt("numberHealth", GameManager.numberHealth);
        PlayerPrefs.SetInt("numberBigHealth", GameManager.numberBigHealth);
        PlayerPrefs.SetInt("Tinker", GameManager.Tinker);
        PlayerPrefs.SetInt("Dog", GameManager.Dog);
        PlayerPrefs.SetInt("Tutorial", GameManager.Tutorial);
        PlayerPrefs.SetInt("key_sound", GameManager.key_sound);
        PlayerPrefs.SetInt("key_music", GameManager.key_music);
        PlayerPrefs.SetInt("rate", GameManager.rate);
        PlayerPrefs.SetInt("numberRate", GameManager.numberRate);
        PlayerPrefs.SetInt("Key_numberkill", GameManager.Key_numberkill);
        // Slots are saved as levelUpgrade0, levelUpgrade1 and so on; levelUpgrade must not be
        // null, or reading Length throws.
        for (int i = 0; i < GameManager.levelUpgrade.Length; i++)
        {
            PlayerPrefs.SetInt("levelUpgrade" + i, GameManager.levelUpgrade[i]);
        }
        // Save writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key never saved keeps the value a new player starts with.
    /// </summary>
    public static void LoadGame()
    {
        GameManager.TotalCoin = PlayerPrefs.GetInt("TotalCoin", GameManager.TotalCoin);
        GameManager.key_stage = PlayerPrefs.GetInt("key_stage", GameManager.key_stage);
        GameManager.key_stageHard = PlayerPrefs.GetInt("key_stageHard", GameManager.key_stageHard);
        GameManager.levelPlayer = PlayerPrefs.GetInt("levelPlayer", GameManager.levelPlayer);
        GameManager.ExpEnemyDie = PlayerPrefs.GetInt("ExpEnemyDie", GameManager.ExpEnemyDie);
        GameManager.indexVukhi = PlayerPrefs.GetInt("indexVukhi", GameManager.indexVukhi);
        GameManager.numberHealth = PlayerPrefs.GetInt("numberHealth", GameManager.numberHealth);
        GameManager.numberBigHealth = PlayerPrefs.GetInt("numberBigHealth", GameManager.numberBigHealth);
        GameManager.Tinker = PlayerPrefs.GetInt("Tinker", GameManager.Tinker);
        GameManager.Dog = PlayerPrefs.GetInt("Dog", GameManager.Dog);
        GameManager.Tutorial = PlayerPrefs.GetInt("Tutorial", GameManager.Tutorial);
        GameManager.key_sound = PlayerPrefs.GetInt("key_sound", GameManager.key_sound);
        GameManager.key_music = PlayerPrefs.GetInt("key_music", GameManager.key_music);
        GameManager.rate = PlayerPrefs.GetInt("rate", GameManager.rate);
        GameManager.numberRate = PlayerPrefs.GetInt("numberRate", GameManager.numberRate);
        GameManager.Key_numberkill = PlayerPrefs.GetInt("Key_numberkill", GameManager.Key_numberkill);
        // The loop reads as many slots as the array holds now. Slots past the saved count keep
        // their defaults, and saved slots past the array's length stay unread.
        for (int i = 0; i < GameManager.levelUpgrade.Length; i++)
        {
            GameManager.levelUpgrade[i] = PlayerPrefs.GetInt("levelUpgrade" + i, GameManager.levelUpgrade[i]);
        }
    }
}
