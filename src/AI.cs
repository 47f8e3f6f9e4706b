/*
 * Drives one enemy. While hp is above zero, an object named UFO drifts its parent toward the
 * player. Any other enemy walks left, turns its desp transform to face the player and swaps
 * between two sprites. When hp reaches zero, Death runs once, guarded by the dead flag. It may
 * drop a pickup, lowers the alive count on the GM object's Waves component, disables the collider
 * and destroys the object two seconds later. Both gm and player are found by tag, so objects
 * tagged GM and Player must exist in the scene.
 */
using UnityEngine;
using System.Collections;

public class AI : MonoBehaviour {

    public GameObject player;
	public Transform desp;
	/// <summary>
	/// Time before which desp may not be flipped again; each flip pushes it 0.5 seconds ahead.
	/// </summary>
	float canTurn;
	public Sprite s1;
	public Sprite s2;
	public float turn;
	public float canChange;
	public float hp;
	public float maxhp;
	public float speed;
	public bool dead;
	public float downorup;
	public bool up;
	public GameObject ammoitem;
	public GameObject meditem;
	public GameObject gm;
	int numbr;
	// Use this for initialization
	void Start () {
        gm = GameObject.FindGameObjectWithTag("GM");
	}
	
	// Update is called once per frame
	void Update () 
	{
        player = GameObject.FindGameObjectWithTag("Player");
        if (hp > 0)
        {
            if (gameObject.name == "UFO")
            {
                // A new coroutine starts on every frame while alive, so many run at once, each
                // nudging the parent after its own delay.
                StartCoroutine(Startoffset());
            }
            else
            {

                // Translate works in local space, so this object's rotation and its parents'
                // rotations decide the world direction of left.
                transform.Translate(Vector2.left * speed * Time.deltaTime);
                if (desp.position.x < player.transform.position.x && Time.time > canTurn)
                {
                    canTurn = Time.time + 0.5f;
                    desp.rotation = Quaternion.Euler(0f, 180f, 0f);
                }
                if (desp.position.x > player.transform.position.x && Time.time > canTurn)
                {
                    canTurn = Time.time + 0.5f;
                    desp.rotation = Quaternion.Euler(0f, 0f, 0f);
                }
                // turn alternates between 1 and 2, and canChange is set 1.5 seconds ahead, so the
                // sprite changes at most once every 1.5 seconds.
                if (turn == 1f && Time.time > canChange)
                {
                    GetComponent<SpriteRenderer>().sprite = s1;
                    turn = 2f;
                    canChange = Time.time + 1.5f;
                }
                else if (turn == 2f && Time.time > canChange)
                {
                    GetComponent<SpriteRenderer>().sprite = s2;
                    turn = 1f;
                    canChange = Time.time + 1.5f;
                }
            }
        }
        else
        {
            if (dead == false)
            {
                
				StartCoroutine(Death());
            }
        }

    }

	IEnumerator Death()
	{
		dead = true;
		ammo();
		// Runs once per death: dead is set before the first yield, and Update only starts Death
		// while dead is false.
		gm.GetComponent<Waves>().alive = gm.GetComponent<Waves>().alive - 1;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		if(gameObject.name == "UFO")
		{
			// Clearing only the Y freeze lets the UFO fall under its Rigidbody2D while any other
			// constraints stay.
			gameObject.GetComponent<Rigidbody2D>().constraints &= ~RigidbodyConstraints2D.FreezePositionY;
		}
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}

	void ammo()
	{
		System.Random rnd = new System.Random();
		if(gameObject.name == "UFO"){
			// Next excludes its upper bound. A UFO draws 1 to 3, so an ammo drop and a med drop
			// each have a 1 in 3 chance. Other enemies draw 1 to 14, which is 1 in 14 each.
			numbr = rnd.Next(1, 4);
		}
		else{
			numbr = rnd.Next(1, 15);
		}
		if(numbr == 2)
		{
			Instantiate(ammoitem, gameObject.transform.position, gameObject.transform.rotation);
			

		}
		else if(numbr == 3)
		{
			Instantiate(meditem, gameObject.transform.position, gameObject.transform.rotation);
		}
	}
	
	IEnumerator Startoffset()
	{
		yield return new WaitForSeconds(1.5f);
		// Each run waits 1.5 plus 0.05 seconds, then moves the parent 0.025 units toward the
		// player's x.
		if(player.transform.position.x > transform.parent.position.x)
		{
			yield return new WaitForSeconds(0.05f);
			transform.parent.position += new Vector3(0.025f, 0f, 0f);
			
		}
		else if(player.transform.position.x <= transform.parent.position.x)
		{
			yield return new WaitForSeconds(0.05f);
			transform.parent.position -= new Vector3(0.025f, 0f, 0f);
		}
		
	}
}
