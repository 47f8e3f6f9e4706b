/*
 * Takes 20 from an Enemy's AI hp when it is in this trigger while the parent's Animator has Kick
 * set. Both entering and staying apply the damage, and the shared oneattime on PlayerScript allows
 * at most one hit every 0.5 s.
 */
using UnityEngine;

public class Kicktrigger : MonoBehaviour {
    Animator anim;
    /// <summary>
    /// The parameter names are hashed once, so GetBool skips the string lookup on each call.
    /// </summary>
    int Kick = Animator.StringToHash("Kick");
    int Walk = Animator.StringToHash("Walk");
    int Jump = Animator.StringToHash("Jump");
    int wpnholding = Animator.StringToHash("WeaponHolding");

	// The kick is set on the player's own Animator.
	void Start () {
		anim = transform.parent.GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay2D(Collider2D collision)
    {
        Transform plr = gameObject.transform.parent;
        if (collision.tag == "Enemy")
        {
            if (anim.GetBool(Kick) == true)
            {
                if (Time.time > gameObject.transform.parent.GetComponent<PlayerScript>().oneattime)
                {
                    collision.GetComponent<AI>().hp -= 20;
                    // Moving oneattime ahead also blocks OnTriggerEnter2D, so entering and staying
                    // in the same frame still give only one hit.
                    plr.GetComponent<PlayerScript>().oneattime = Time.time + 0.5f;


                }
            }
        }


    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            if (anim.GetBool(Kick) == true)
            {
                if (Time.time > gameObject.transform.parent.GetComponent<PlayerScript>().oneattime)
                {
                    collision.GetComponent<AI>().hp -= 20;
                    gameObject.transform.parent.GetComponent<PlayerScript>().oneattime = Time.time + 0.5f;
                }
            }
        }
    }
}
