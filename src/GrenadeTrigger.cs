/*
 * Counts down and explodes a grenade: Trigger starts Ticking, which waits 2.5 s, shows the
 * Explosion sprite and plays a sound. It takes 50 health from MainCharacter if the player was
 * recently inside this trigger, then hides the grenade and destroys it 3 s later.
 */
using UnityEngine;
using System.Collections;

public class GrenadeTrigger : MonoBehaviour {
    bool damageplr;
    float inside;

    // Use this for initialization
    void Start () {
        inside = Time.time;
	}
	
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.name == "MainCharacter")
        {
            damageplr = true;
            // Each stay moves inside 0.2 s ahead, so only a player seen inside within 0.2 s of the
            // blast is hurt.
            inside = Time.time + .2f;
        }
    }

    public void Trigger()
    {
        StartCoroutine(Ticking());
    }

    public IEnumerator Ticking ()
    {
        yield return new WaitForSeconds(1);
           for(int i = 15;i>0;i--)
        {
            yield return new WaitForSeconds(0.1f);
            
        }
        transform.parent.Find("Explosion").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        transform.GetComponent<AudioSource>().Play();
        if(inside < Time.time)
        {
            damageplr = false;
        }
        if(damageplr == true)
        {
            damageplr = false;
            GameObject.Find("MainCharacter").GetComponent<PlayerScript>().Health -= 50;

        }
        yield return new WaitForSeconds(0.1f);
        transform.parent.Find("Explosion").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        transform.parent.GetComponent<SpriteRenderer>().enabled = false;
        Destroy(gameObject.transform.parent.gameObject, 3f);

    }

}
