/*
 * Writes GlobalModel's coins, diamonds, player level, finished levels, current level, high score
 * and outfit to PlayerPrefs, each under a key spelled like its field. It then calls
 * PlayerPrefs.Save so the values are written out.
 */
using UnityEngine;

/// <summary>
/// Saves the player's progress to PlayerPrefs.
/// </summary>
public class DataSave
{
    public static void SaveData()
    {
        PlayerPrefs.SetInt("coinCount", GlobalModel.coinCount);
        PlayerPrefs.SetInt("diamond", GlobalModel.diamond);
        PlayerPrefs.SetInt("playerLevel", GlobalModel.playerLevel);
        PlayerPrefs.SetInt("haveFinishLevels", GlobalModel.haveFinishLevels);
        PlayerPrefs.SetInt("currentLevels", GlobalModel.currentLevels);
        PlayerPrefs.SetInt("highGrade", GlobalModel.highGrade);
        PlayerPrefs.SetString("playerClothses", GlobalModel.playerClothses);
        PlayerPrefs.Save();
    }
}
