/*
 * Takes hp from the parent's AI when a tagged projectile enters this trigger: 10 for UZI, 25 for
 * AK and 200 for RPG, and the projectile is destroyed. An RPG hit also spawns the exp prefab,
 * which the Explosive coroutine plays, hides, fades out and then destroys.
 */
using UnityEngine;
using System.Collections;

public class CatchBullet : MonoBehaviour {

    public GameObject exp;
    GameObject explosion;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "UZI")
        {
            transform.parent.gameObject.GetComponent<AI>().hp -= 10;
            Destroy(other.gameObject);
        }

        if (other.tag == "AK")
        {
            transform.parent.gameObject.GetComponent<AI>().hp -= 25;
            Destroy(other.gameObject);
        }

        if (other.tag == "RPG")
        {
            transform.parent.gameObject.GetComponent<AI>().hp -= 200;
            // Each coroutine is handed its own explosion, so an overlapping RPG hit does not take
            // over the earlier one.
            explosion = Instantiate(exp, other.transform.position, other.transform.rotation);
            Destroy(other.gameObject);
            StartCoroutine(Explosive(explosion));
        }
    }

    IEnumerator Explosive (GameObject explosion)
    {
        explosion.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.2f);
        explosion.GetComponent<SpriteRenderer>().enabled = false;
        // Volume drops by 0.1 every 0.1 s, so from a volume of 1 the sound ends after about ten
        // steps, roughly one second.
        for (int i = 0; explosion.GetComponent<AudioSource>().volume > 0; i++)
        {
            explosion.GetComponent<AudioSource>().volume -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        if(explosion.GetComponent<AudioSource>().volume <= 0)
        {
            Destroy(explosion);
        }
    }
}
