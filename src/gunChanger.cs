/*
 * Sets firstWeapon on the PlayerWeapons component of playerweapon to 2, both in Awake and on every
 * enable.
 */
using UnityEngine;

public class gunchanger : MonoBehaviour {

    public GameObject playerweapon;

    void OnEnable () {
        playerweapon.GetComponent<PlayerWeapons>().firstWeapon = 2;

    }

    void Awake( )
    {
        playerweapon.GetComponent<PlayerWeapons>().firstWeapon = 2;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
