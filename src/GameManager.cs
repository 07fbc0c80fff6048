using UnityEngine;

// The screen whose unlock-all dialog opens by itself.
public enum DailougeON { GunSelection, CharactorSelection, LevelSelection }

/// <summary>
/// Lives for the whole run and carries the player's choices from one screen to the next.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public DailougeON SceneName;
    public int selectedChractor = 1;
    public bool isMode2;
    public int CurrentLevel = 1;
    public int SessionStatus;
    public bool isAdmobAdshow;
    public bool IsGameStart;

    void Awake()
    {
        Instance = this;
    }
}
