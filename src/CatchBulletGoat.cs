/*
 * Takes hp from the parent's GoatBoss when a tagged projectile enters this trigger: 10 for UZI, 25
 * for AK and 200 for RPG, and the projectile is destroyed. An RPG also spawns an explosion that
 * Explosive plays, hides after 0.2 s, fades and destroys.
 */
using UnityEngine;
using System.Collections;

public class CatchBulletGoat : MonoBehaviour {

    public GameObject exp;
    GameObject explosion;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "UZI")
        {
            transform.parent.gameObject.GetComponent<GoatBoss>().hp -= 10;
            Destroy(other.gameObject);
        }

        if (other.tag == "AK")
        {
            transform.parent.gameObject.GetComponent<GoatBoss>().hp -= 25;
            Destroy(other.gameObject);
        }

        if (other.tag == "RPG")
        {
            transform.parent.gameObject.GetComponent<GoatBoss>().hp -= 200;
            // The field is overwritten on each RPG hit, but the coroutine works on the instance
            // passed to it.
            explosion = Instantiate(exp, other.transform.position, other.transform.rotation);
            Destroy(other.gameObject);
            StartCoroutine(Explosive(explosion));
        }
    }

    IEnumerator Explosive(GameObject explosion)
    {
        explosion.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.2f);
        explosion.GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; explosion.GetComponent<AudioSource>().volume > 0; i++)
        {
            explosion.GetComponent<AudioSource>().volume -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (explosion.GetComponent<AudioSource>().volume <= 0)
            {
                Destroy(explosion);
            }
        }
    }
}
