/*
 * Each LevelManager puts itself in the static Instance when it wakes, so the one awoken last is
 * the one Instance holds.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static bool isfromStart;
    public static LevelManager Instance;

    public GameObject[] EnemiesPrefab;
    public GameObject playerCompanion;

    void Awake()
    {
        Instance = this;
    }
}
