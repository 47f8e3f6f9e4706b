/*
 * Takes dmg from a Player's PlayerScript health while it stays in this trigger, at most once every
 * 1.5 s, by moving canAttac ahead of Time.time.
 */
using UnityEngine;

public class Dmg : MonoBehaviour {
    public float canAttac;
    public float dmg;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && Time.time > canAttac)
        {
            other.gameObject.GetComponentInChildren<PlayerScript>().Health = other.gameObject.GetComponentInChildren<PlayerScript>().Health - dmg;
            canAttac = Time.time + 1.5f;
        }
    }
}
