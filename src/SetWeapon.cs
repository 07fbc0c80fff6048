/*
 * On Awake, flags weapon i as owned when the PlayerPrefs key "Gun" plus i + 1 holds 1.
 */
using UnityEngine;

public class SetWeapon : MonoBehaviour {

    public int maxWeapon;
    public WeaponBehavior[] wB;

    void Awake()
    {
        for(int i=0;i<maxWeapon;i++)
        {
            if(PlayerPrefs.GetInt("Gun"+(i+1),0)==1)
            {
                wB[i].haveWeapon = true;
            }
        }
    }
}
