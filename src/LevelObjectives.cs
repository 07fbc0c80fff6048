using UnityEngine;

public class LevelObjectives : MonoBehaviour
{
    // The player object of each level; level N uses conan[N-1].
    public GameObject[] conan;
}
