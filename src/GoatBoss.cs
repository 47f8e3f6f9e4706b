/*
 * Runs a two-stage boss fight. Stage 1 walks the goat left to the Targ point, then throws grenades
 * at the player every 0.5 s while hp is 50 or more. Dropping below 50 starts stage 2, a charge to
 * the left that ends when the goat passes the player or reaches x = -4. Passing a living player
 * sets the player's health to 0; passing once hp is 0 marks the merchant exalted and adds 600
 * money.
 */
using UnityEngine;
using System.Collections;

public class GoatBoss : MonoBehaviour {
    public float hp;
    public float dmg;

    public GameObject goat;
    Vector3 finalpos;
    public Sprite[] anim;
    public Sprite[] jump;
    public Sprite shoot;
    private bool walking;
    public Sprite InAir;
    float stage = 1;
    float wait1;
    GameObject plr;
    GameObject spawn;
    GameObject grenade1;
    bool activated;
    public Sprite stand;
    public GameObject explosion;
    public GameObject merchant;
    public GameObject inv;
    public GameObject grenade;
    float force;
    float numbr;
    float height;
    bool died = false;

    private void Awake()
    {
        // Targ is read once before the goat moves, so the stop point stays fixed in the world even
        // though Targ is a child of the goat.
        finalpos = gameObject.transform.Find("Targ").position;
    }

    // Use this for initialization
    void Start ()
    {
        goat = gameObject;
        spawn = goat.transform.Find("GrenadeSpawn").gameObject;
        plr = GameObject.Find("MainCharacter");
        goat.transform.rotation = new Quaternion(0, 180, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Time.time does not change within a frame, so moving wait1 ahead ends this loop after one
        // pass: the goat moves at most one 0.02 step per frame.
        while (goat.transform.position.x > finalpos.x && stage == 1 && Time.time > wait1)
        {
            wait1 = Time.time + 0.005f;
            goat.transform.position += new Vector3(-0.02f, 0, 0);
            StartCoroutine(Walk());
        }
        // Shoot is started every frame once the goat is past Targ, but activated lets only the
        // first one run.
        if (goat.transform.position.x < finalpos.x && stage == 1)
        {
            walking = false;
            StartCoroutine(Shoot());
        }
        if (hp < 50 && stage == 1)
        {
            stage = 2;
            StartCoroutine(Jump());
        }

    }

    IEnumerator Walk()
    {
        if (!walking)
        {
            walking = true;
            for (int i = 0; i < anim.Length; i++)
            {
                goat.GetComponent<SpriteRenderer>().sprite = anim[i];
                yield return new WaitForSeconds(.1f);
                // Walk is restarted every frame, but the walking flag lets only one cycle run at a
                // time; clearing the flag sets i past the array to end the cycle.
                if (!walking)
                {
                    i = 100;
                }
            }
        }
    }

    IEnumerator Shoot()
    {
        if (!activated)
        {
            activated = true;
            yield return new WaitForSeconds(1);
            goat.transform.GetComponent<SpriteRenderer>().sprite = shoot;
            goat.transform.Find("Overlay").gameObject.GetComponent<SpriteRenderer>().enabled = true;

            // The aim point is fixed once, 20 units above where the player stood when shooting
            // began.
            Vector3 target = new Vector3(plr.transform.position.x, plr.transform.position.y + 20f, plr.transform.position.z);
            while (hp >= 50)
            {
                yield return new WaitForSeconds(0.5f);
                // The integer Range gives 150 to 899, which is then scaled by fixedDeltaTime; for
                // example, 500 × 0.02 = 10 units per second at the default physics step.
                force = Random.Range(150, 900);
                grenade1 = Instantiate(grenade, spawn.transform.position, spawn.transform.rotation);
                // The speed is scaled by the fixed physics step, so grenade range does not depend
                // on frame rate.
                grenade1.GetComponent<Rigidbody2D>().velocity = (target - transform.position).normalized * force * Time.fixedDeltaTime;
                grenade1.transform.Find("GameObject").GetComponent<GrenadeTrigger>().Trigger();
            }
        }
    }

    IEnumerator Jump()
    {
        goat.transform.Find("Overlay").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // Two jump frames are shown, and the charge runs only if the second one, jump[1], is the
        // InAir sprite.
        for (int i = 0; i < 2; i++)
        {
            goat.GetComponent<SpriteRenderer>().sprite = jump[i];
            yield return new WaitForSeconds(.1f);
        }
        if (goat.GetComponent<SpriteRenderer>().sprite == InAir)
        {
            while (goat.transform.position.x > -4f)
            {
                goat.transform.position -= new Vector3(0.15f, 0, 0);
                // A wait shorter than a frame still lasts a frame, so the charge moves 0.15 units
                // per frame.
                yield return new WaitForSeconds(0.0005f);
                if (hp <= 0)
                {

                    goat.GetComponent<BoxCollider2D>().enabled = false;
                    died = true;
                    Destroy(gameObject, 5f);
                }
                // died is still false here only while hp stays above 0, so the player is struck;
                // the branch below handles a goat that is already at 0 hp.
                if (goat.transform.position.x < plr.transform.position.x && died == false)
                {
                    died = true;
                    explosion.GetComponent<SpriteRenderer>().enabled = true;
                    goat.GetComponent<AudioSource>().Play();
                    plr.GetComponent<PlayerScript>().Health = 0;
                    hp = 0;
                    goat.GetComponent<BoxCollider2D>().enabled = false;
                    Destroy(gameObject, 5f);
                    break;
                }
                else if (goat.transform.position.x < plr.transform.position.x && died == true)
                {
                    died = true;
                    explosion.GetComponent<SpriteRenderer>().enabled = true;
                    goat.GetComponent<AudioSource>().Play();
                    hp = 0;
                    goat.GetComponent<BoxCollider2D>().enabled = false;
                    Destroy(gameObject, 5f);
                    merchant.transform.Find("Trigger").GetComponent<Merchant>().exalted = true;
                    inv.GetComponent<Inventory>().money += 600;
                    break;
                }

            }
        }
        yield return new WaitForSeconds(0.5f);
        goat.GetComponent<SpriteRenderer>().sprite = stand;
        yield return new WaitForSeconds(1);
        goat.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

}
