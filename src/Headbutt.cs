/*
 * Sets a Player's health to 0 when it enters this trigger while the parent GoatBoss still has hp
 * above 0.
 */
using UnityEngine;

public class Headbutt : MonoBehaviour {
    public float dmg;

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("headbutt");
        if (other.tag == "Player" && transform.parent.GetComponent<GoatBoss>().hp >0){
            Debug.Log("headbutt1");
            other.GetComponent<PlayerScript>().Health = 0;
        }
    }
}
