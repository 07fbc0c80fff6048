using UnityEngine;

/// <summary>
/// The player's saved values, each kept in PlayerPrefs under its own name. Level and Level2 count the
/// open levels of mode 1 and mode 2; level 1 is always open.
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    public int RemoveAds { get { return PlayerPrefs.GetInt("RemoveAds", 0); } set { PlayerPrefs.SetInt("RemoveAds", value); } }
    public int Coins { get { return PlayerPrefs.GetInt("Coins", 0); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int Level { get { return PlayerPrefs.GetInt("Level", 1); } set { PlayerPrefs.SetInt("Level", value); } }
    public int Level2 { get { return PlayerPrefs.GetInt("Level2", 1); } set { PlayerPrefs.SetInt("Level2", value); } }
    public int Mode2 { get { return PlayerPrefs.GetInt("Mode2", 0); } set { PlayerPrefs.SetInt("Mode2", value); } }
}
