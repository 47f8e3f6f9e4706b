/*
 * Sets MainCharacter's health and every maxammo entry to 9999, finding the player by name on each
 * access.
 */
using UnityEngine;

public class Haxor : MonoBehaviour {

    public void Hax ()
    {
        GameObject.Find("MainCharacter").GetComponent<PlayerScript>().Health = 9999;
        for(int i = 0; i < GameObject.Find("MainCharacter").GetComponent<PlayerScript>().maxammo.Length; i++)
        {
            GameObject.Find("MainCharacter").GetComponent<PlayerScript>().maxammo[i] = 9999;
        }
    }
}
