/*
 * Shows the player's ammo and reserve ammo for the last weapon they used, and hides the text when
 * no weapon is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class Update : MonoBehaviour
{
    public GameObject go;
    public Text txt;

    int current;

    int currentMAX;

    private void FixedUpdate()
    {
        // Weapon names map to slots 0 to 2 of the ammo arrays; any other name keeps the slot from
        // the previous step.
        if (go.GetComponent<PlayerScript>().lastwpn == "UZI")
        {
            current = 0;
            currentMAX = 0;
        }
        else if (go.GetComponent<PlayerScript>().lastwpn == "AK")
        {
            current = 1;
            currentMAX = 1;
        }
        else if(go.GetComponent<PlayerScript>().lastwpn == "RPG")
        {
            current = 2;
            currentMAX = 2;
        }


        if (go.GetComponent<PlayerScript>().holdingwpn){
            gameObject.GetComponent<Text>().enabled = true;
            // The "0" format rounds to whole numbers, so fractional ammo shows as e.g. "30 | 120".
            string AMMO = go.GetComponent<PlayerScript>().ammo[current].ToString("0");
            string MAXAMMO = go.GetComponent<PlayerScript>().maxammo[current].ToString("0");
            txt.text = AMMO + " | " + MAXAMMO;
        }
        else
        {
            gameObject.GetComponent<Text>().enabled = false;
        }
    }
}
