/*
 * On Awake, deactivates every Players entry except the one whose 1-based position equals
 * GameManager.selectedChractor. In mode 2 it gives the LevelManager on this object a companion:
 * Companion[1] for characters below 3, Companion[0] otherwise.
 */
using UnityEngine;

public class SetPlayer : MonoBehaviour {

    public GameObject[] Players;
    public GameObject[] Companion;

    void Awake()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if ((i+1) != GameManager.Instance.selectedChractor)
            {
                Players[i].SetActive(false);
            }
        }
        print("character: " + GameManager.Instance.selectedChractor);

        if(GameManager.Instance.isMode2)
        {
            if(GameManager.Instance.selectedChractor<3)
            {
                GetComponent<LevelManager>().playerCompanion = Companion[1];
            }
            else
            {
                GetComponent<LevelManager>().playerCompanion = Companion[0];
            }
        }
    }
}
