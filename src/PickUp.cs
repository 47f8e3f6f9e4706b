/*
 * Adds ammo to one randomly chosen slot of the touching player's maxammo array, then removes the
 * pickup.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    private float maxammo;
    public float reward;
    int numbr;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The int overload of Random.Range excludes its upper bound, so any slot index can
            // come up; slots 0, 1 and 2 get 70, 60 and 3, and any higher index gets nothing, yet
            // the pickup is still destroyed.
            numbr = Random.Range(0, collision.gameObject.GetComponent<PlayerScript>().maxammo.Length);
            if (numbr == 0)
            {
                collision.gameObject.GetComponent<PlayerScript>().maxammo[numbr] += 70;
            }
            else if (numbr == 1)
            {
                collision.gameObject.GetComponent<PlayerScript>().maxammo[numbr] += 60;
            }
            else if (numbr == 2)
            {
                collision.gameObject.GetComponent<PlayerScript>().maxammo[numbr] += 3;
            }
            Destroy(gameObject);
        }
    }
}
