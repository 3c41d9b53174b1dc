using UnityEngine;

/// <summary>
/// The PlayerPrefs keys of the game's saved settings, and how they are read.
/// </summary>
public static class GameConfiguration
{
    public const string gameSelectedWeapon = "gameSelectedWeapon";
    public const string gameCashKey = "dollars";

    public static int GetIntegerGameKeyValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
