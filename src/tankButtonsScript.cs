/*
 * Switches play from the tank to the character on foot. PlayerTransform hides the player tank and
 * shows a fade. After one second, the coroutine activates the current level's entry in
 * levelObjectives.conan (index CurrentLevel - 1), shows the player canvas and crosshair, and hides
 * the tank UI, the dialogue and the fade. OnEnable caches that same entry in DummyTank.
 */
using UnityEngine;
using System.Collections;

public class tankButtonsScript : MonoBehaviour {

    public GameObject palyerCanvas;
    public GameObject TankUI;
    public GameObject Playertank;
    GameObject DummyTank;

    public GameObject fadeout;
    public GameObject crossHair;
    public LevelObjectives levelObjectives;
    public GameObject Dialogue;

    void OnEnable()
    {
        DummyTank = levelObjectives.conan[ GameManager.Instance.CurrentLevel-1];
        Debug.Log("Dummy tank get value.");
    }


    

    public void PlayerTransform()
    {
        Playertank.SetActive(false);
        fadeout.SetActive(true);
        StartCoroutine(PlayerActiveDelay());
    }

    IEnumerator PlayerActiveDelay()
    {
        yield return new WaitForSeconds(1);
        levelObjectives.conan[GameManager.Instance.CurrentLevel - 1].SetActive(true);
        palyerCanvas.SetActive(true);
        crossHair.SetActive(true);
        TankUI.SetActive(false);
        Playertank.SetActive(false);

        Dialogue.SetActive(false);
        fadeout.SetActive(false);


    }
}
