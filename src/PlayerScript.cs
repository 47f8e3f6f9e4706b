/*
 * Handles the player's input each frame: walking and jumping, kicking or firing the held weapon,
 * reloading, putting the weapon away, toggling the inventory and switching between the UZI, AK and
 * RPG child objects. Weapon state lives in lastwpn, which holds the held child's name or is empty,
 * in holdingwpn, and in the parallel ammo and maxammo arrays. Index 0 is the UZI, 1 the AK and 2
 * the RPG; ammo is the loaded count and maxammo the spare. fire, showfire and firerate share
 * lastwpn and canshoot to space shots per weapon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour {

	Animator anim;
	/// <summary>
	/// Animator parameter names are hashed once, so each animator call skips a string lookup.
	/// </summary>
	private int Kick = Animator.StringToHash("Kick");
	private int Walk = Animator.StringToHash("Walk");
	private int Jump = Animator.StringToHash("Jump");
	private int wpnholding = Animator.StringToHash("WeaponHolding");
	/// <summary>
	/// Time after which W may jump again; each jump sets it one second ahead.
	/// </summary>
	float CanJump;
	public float Health;
	public float maxHP;
	public Canvas youdied;
	public float[] ammo;
	public float[] maxammo;
	/// <summary>
	/// The reload key is ignored until Time.time passes this; a finished UZI or AK reload sets it
	/// 1.5 seconds ahead.
	/// </summary>
	float readyreload;
	/// <summary>
	/// Cleared by every fire call and set again by firerate once the held weapon's delay has
	/// passed.
	/// </summary>
	bool canshoot;
	public float oneattime;
	GameObject UZI;
	GameObject AK;
	GameObject RPG;
	public string lastwpn;
	public bool holdingwpn;
	public Canvas dialogopen;
	public Canvas Shop;
	public GameObject bulletRPG;
	public GameObject bullet;
	public GameObject bulletAK;
	GameObject barrelUZI;
	GameObject barrelAK;
	GameObject barrelRPG;
	bool open;
	public Canvas inventory;
	/// <summary>
	/// Barrel of the weapon last fired; shots spawn at its position and its AudioSource plays the
	/// sound.
	/// </summary>
	[SerializeField] GameObject brl;
	/// <summary>
	/// Set while a Reload coroutine runs; it blocks firing, weapon switching and a second
	/// overlapping reload.
	/// </summary>
	bool isreloading;
	AudioSource reloadsound;

	// Use this for initialization
	void Start () 
	{
		anim = gameObject.GetComponent<Animator> ();
		Health = 100;
		maxHP = 100;
		UZI = gameObject.transform.Find("UZI").gameObject;
		AK = gameObject.transform.Find("AK").gameObject;
		RPG = gameObject.transform.Find("RPG").gameObject;
		barrelUZI = UZI.transform.Find("Barrel").gameObject;
		barrelAK = AK.transform.Find("Barrel").gameObject;
		barrelRPG = RPG.transform.Find("Barrel").gameObject;
		reloadsound = gameObject.GetComponent<AudioSource>();
		// The death canvas starts fully transparent; untilreset raises its alpha when Health runs
		// out.
		youdied.transform.Find("Image").gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
		youdied.transform.Find("Text").gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
		canshoot = true;
	}
	/// <summary>
	/// Alpha shared by the death fade; untilreset adds 0.1 per step.
	/// </summary>
	float alpha;
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps only the Y rotation each frame, so the body cannot tilt while its left or right
		// facing stays.
		gameObject.transform.rotation = Quaternion.Euler(0, gameObject.transform.eulerAngles.y, 0);
		if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.A)) {
			anim.SetTrigger (Walk);
			// Holding both keys plays the walk trigger but moves nothing.
			if (Input.GetKey (KeyCode.D) && !Input.GetKey (KeyCode.A)) {
				// Moves a fixed 0.1 units per frame and faces right; walking left uses a 180
				// degree Y turn instead.
				gameObject.transform.position += new Vector3 (0.1f, 0, 0);
				gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
			else if(!Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
			{
				gameObject.transform.position -= new Vector3 (0.1f, 0, 0);
				gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
		}
		else
		{
			WalkOff();
		}
		// GetKeyDown together with the one second cooldown allows at most one jump per press and
		// per second.
		if (Input.GetKeyDown (KeyCode.W) && CanJump < Time.time) {
			anim.SetTrigger(Jump);
			CanJump = Time.time + 1;
			gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 5), ForceMode2D.Impulse);
		}

		// Without a weapon the left button kicks; with one it fires only while not reloading and
		// once canshoot is back.
		if(Input.GetMouseButton(0) && !holdingwpn)
		{
			anim.SetTrigger(Kick);
		}
		else if(Input.GetMouseButton(0) && holdingwpn && !isreloading && canshoot)
		{
			fire();
		}
		if(Input.GetKey(KeyCode.R) && readyreload < Time.time)
		{
            // A reload starts if any magazine is below full (50, 30 or 1), though Reload only
            // refills the weapon currently in hand.
            if (ammo[0] < 50 || ammo[1] < 30 || ammo[2] < 1)
            {
                StartCoroutine(Reload());
            }
		}
		if(Input.GetKey (KeyCode.Z))
		{
			if(holdingwpn)
			{
				anim.SetInteger(wpnholding, 0);
				// lastwpn names a child object, so Find returns the weapon being held.
				Transform weapon = gameObject.transform.Find(lastwpn);
				weapon.GetComponent<SpriteRenderer>().enabled = false;
				lastwpn = string.Empty;
				holdingwpn = false;
			}
		}
		if(!dialogopen.enabled && !Shop.enabled)
		{
			if(Input.GetKeyDown("b"))
			{
				// B flips the inventory canvas, but only while neither the dialog nor the shop
				// canvas is open.
				if(inventory.enabled)
					open = false;
				else
					open = true;
				Inventory (open);
			}
		}
		if(!isreloading && !dialogopen.enabled && !Shop.enabled)
		{
			if(Input.GetKey("1"))
			{
				anim.SetInteger(wpnholding, 1);
				// With nothing held, only the new weapon is shown. Otherwise the old one is hidden
				// first, along with its loaded rocket if it was the RPG.
				if(lastwpn == null || lastwpn == string.Empty)
				{
					UZI.GetComponent<SpriteRenderer>().enabled = true;
					holdingwpn = true;
					lastwpn = "UZI";
				}
				else
				{
					gameObject.transform.Find(lastwpn).gameObject.GetComponent<SpriteRenderer>().enabled = false;
					if(lastwpn == "RPG")
					{
						if(gameObject.transform.Find(lastwpn).Find("RPGRocket 1(Clone)") != null)
						{
							gameObject.transform.Find(lastwpn).Find("RPGRocket 1(Clone)").gameObject.GetComponent<SpriteRenderer>().enabled = false;
						}
					}
					UZI.GetComponent<SpriteRenderer>().enabled = true;
					holdingwpn = true;
					lastwpn = "UZI";
				}
			}
				if(Input.GetKey("2"))
				{
					anim.SetInteger(wpnholding, 2);
					if(lastwpn == null || lastwpn == string.Empty)
					{
						AK.GetComponent<SpriteRenderer>().enabled = true;
						holdingwpn = true;
						lastwpn = "AK";
					}
					else
					{
						gameObject.transform.Find(lastwpn).gameObject.GetComponent<SpriteRenderer>().enabled = false;
						if(lastwpn == "RPG")
						{
							if(gameObject.transform.Find(lastwpn).Find("RPGRocket 1(Clone)") != null)
							{
								gameObject.transform.Find(lastwpn).Find("RPGRocket 1(Clone)").gameObject.GetComponent<SpriteRenderer>().enabled = false;
							}
						}
						AK.GetComponent<SpriteRenderer>().enabled = true;
						holdingwpn = true;
						lastwpn = "AK";
					}
				}
					if(Input.GetKey("3"))
					{
						anim.SetInteger(wpnholding, 3);
						if(lastwpn == null || lastwpn == string.Empty)
						{
							RPG.GetComponent<SpriteRenderer>().enabled = true;
						// The loaded rocket is a child of the RPG created by Reload, so it has to
						// be shown together with the launcher.
						if(RPG.transform.Find("RPGRocket 1(Clone)") != null)
						{
							RPG.transform.Find("RPGRocket 1(Clone)").gameObject.GetComponent<SpriteRenderer>().enabled = true;
						}
						holdingwpn = true;
							lastwpn = "RPG";
						}
						else
						{
							gameObject.transform.Find(lastwpn).gameObject.GetComponent<SpriteRenderer>().enabled = false;
							RPG.GetComponent<SpriteRenderer>().enabled = true;
							if(RPG.transform.Find("RPGRocket 1(Clone)") != null)
							{
								RPG.transform.Find("RPGRocket 1(Clone)").gameObject.GetComponent<SpriteRenderer>().enabled = true;
							}
							holdingwpn = true;
							lastwpn = "RPG";
						}
					}
				}
		// The collider is turned off so enemies stop hitting a dead player; as it stays off, the fade
		// starts once.
		if(Health <= 0 && gameObject.GetComponent<BoxCollider2D>().enabled)
		{
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine(untilreset());
		}
	}
	
	public void KickOff()
	{
		anim.SetBool(Kick, false);
	}

	public void WalkOff()
	{
		anim.SetBool(Walk, false);
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.name == "Floor")
		{
			anim.SetBool (Jump, false);
		}
    }

    IEnumerator Reload()
	{
        if (isreloading == false)
        {
            isreloading = true;


            if (lastwpn == "UZI")
            {
                if(maxammo[0] > 0)
                {
                    reloadsound.Play();
                }
                // Spare plus loaded falls short of a full 50, so all spare rounds go in. Example:
                // ammo 10 and spare 20 give 30, which is below 50, so ammo becomes 30 and spare 0.
                if (maxammo[0] + ammo[0] - 50 < 0 && maxammo[0] >0)
                {
                    yield return new WaitForSeconds(2f);
                    ammo[0] = ammo[0] + maxammo[0];
                    maxammo[0] = 0;
                }
                else if (maxammo[0] + ammo[0] - 50 >= 0)
                {
                    // Loaded rounds go back to spare and a full 50 is taken out. Example: ammo 10
                    // and spare 100 give spare 110, then ammo 50 and spare 60.
                    yield return new WaitForSeconds(2f);
                    maxammo[0] = maxammo[0] + ammo[0];
                    ammo[0] = 50;
                    maxammo[0] -= 50;
                }
                readyreload = Time.time + 1.5f;
            }
            if (lastwpn == "AK")
            {
                if (maxammo[1] > 0)
                {
                    reloadsound.Play();
                }
                // Same refill as the UZI, with a 30-round magazine.
                if (maxammo[1] + ammo[1] - 30 < 0 && maxammo[1] >0)
                {
                    yield return new WaitForSeconds(2f);
                    ammo[1] = ammo[1] + maxammo[1];
                    maxammo[1] = 0;
                }
                else if (maxammo[1] + ammo[1] - 30 >= 0)
                {
                    yield return new WaitForSeconds(2f);
                    maxammo[1] = maxammo[1] + ammo[1];
                    ammo[1] = 30;
                    maxammo[1] -= 30;
                }
                readyreload = Time.time + 1.5f;
            }
            // This branch sets no readyreload, so the RPG reload is limited only by isreloading.
            if (lastwpn == "RPG")
            {
                if (maxammo[2] > 0)
                {
                    reloadsound.Play();
                }
                if (maxammo[2] + ammo[2] - 1 < 0 && maxammo[2] >0)
                {
                    yield return new WaitForSeconds(2f);
                    ammo[2] = ammo[1] + maxammo[1];
                    maxammo[2] = 0;
                }
                else if (maxammo[2] + ammo[2] - 1 >= 0 && ammo[2] < 1)
                {
                    // The RPG holds one rocket; a reload of an empty RPG spawns it on the barrel and
                    // parents it to the RPG so fire() can find it by name.
                    yield return new WaitForSeconds(2f);
                    maxammo[2] = maxammo[2] + ammo[2];
                    ammo[2] = 1;
                    maxammo[2]--;
                    GameObject bullet1 = Instantiate(bulletRPG, barrelRPG.transform.position, barrelRPG.transform.rotation);
                    bullet1.transform.parent = transform.Find("RPG");
                    // Tagged with the weapon name, the same way fired UZI and AK shots are tagged.
                    bullet1.tag = lastwpn;
                }
            }
            // Reached only after any wait has finished, so firing and switching resume once the
            // refill is done.
            isreloading = false;
        }
    }

    void fire()
    {
		Debug.Log(Camera.main == null);
		if(canshoot)
		{
			// Cleared before any branch, so a press on an empty magazine still waits out firerate
			// before the next try.
			canshoot = false;
			if(lastwpn == "UZI" && ammo[0] > 0)
			{
				canshoot = false;
				brl = barrelUZI;
				Vector3 sp = Camera.main.WorldToScreenPoint(brl.transform.position);
				// Aims from the barrel's screen position toward the mouse. Atan2 turns that
				// direction into a Z angle; for example, straight up gives 90 degrees.
				Vector3 dir = (Input.mousePosition - sp).normalized;
				Quaternion rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
				barrelUZI.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
				ammo[0]--;
				brl.GetComponent<AudioSource>().Play();
                {
                    GameObject shot = Instantiate(bullet, brl.transform.position, rotation);
					shot.tag = lastwpn;
					// Velocity is scaled by the fixed physics step, so bullet speed does not change
					// with the frame rate.
					shot.GetComponent<Rigidbody2D>().velocity = dir * 1000f * Time.fixedDeltaTime;
					// Each shot is destroyed two seconds after firing whether or not it hit
					// anything.
					Destroy(shot, 2.0f);
				}
				StartCoroutine(showfire());
			}
			if(lastwpn == "AK" && ammo[1] > 0)
			{
				canshoot = false;
				brl = barrelAK;
				Vector3 sp = Camera.main.WorldToScreenPoint(brl.transform.position);
				Vector3 dir = (Input.mousePosition - sp).normalized;
				Quaternion rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
				barrelAK.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
				ammo[1]--;
				brl.GetComponent<AudioSource>().Play();
				GameObject shot = Instantiate(bulletAK, brl.transform.position, rotation);
				shot.tag = lastwpn;
				shot.GetComponent<Rigidbody2D>().velocity = dir * 1000f * Time.fixedDeltaTime;
				Destroy(shot, 2.0f);
				StartCoroutine(showfire());
			}
			if(lastwpn == "RPG" && ammo[2] > 0)
			{
				canshoot = false;
				brl = barrelRPG;
				Vector3 sp = Camera.main.WorldToScreenPoint(brl.transform.position);
				Vector3 dir = (Input.mousePosition - sp).normalized;
				// The RPG launches the rocket that Reload parented to it rather than a new
				// instance; switching the body to Dynamic lets the velocity move it.
				GameObject shot = transform.Find("RPG").Find("RPGRocket 1(Clone)").gameObject;
				barrelRPG.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
				ammo[2]--;
				brl.GetComponent<AudioSource>().Play();
				Quaternion rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
				shot.transform.rotation = rotation;
				shot.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
				shot.GetComponent<Rigidbody2D>().velocity = dir * 1500f * Time.fixedDeltaTime;
				Destroy(shot, 2.0f);
				StartCoroutine(showfire());
			}
		}
		// Runs on every call, even when no shot left. It restores canshoot after 0.05 seconds for
		// the UZI, 0.3 for the AK or 0.1 for the RPG.
		StartCoroutine(firerate());
	}

	IEnumerator showfire()
	{
		// The muzzle flash stays up 0.2 seconds; it then hides the flash of whichever weapon is
		// held at that moment.
		yield return new WaitForSeconds(0.2f);
		if(lastwpn == "UZI")
			barrelUZI.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
		if(lastwpn == "AK")
			barrelAK.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
		if(lastwpn == "RPG")
			barrelRPG.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>
	/// canshoot is restored only when lastwpn names one of the three weapons; otherwise no branch
	/// runs and it stays false.
	/// </summary>
	IEnumerator firerate()
	{
		if(lastwpn == "UZI")
		{
			yield return new WaitForSeconds(0.05f);
			canshoot = true;
		}
		if(lastwpn == "AK")
		{
			yield return new WaitForSeconds(0.3f);
			canshoot = true;
		}
		if(lastwpn == "RPG")
		{
			yield return new WaitForSeconds(0.1f);
			canshoot = true;
		}
	}

	IEnumerator untilreset()
	{
		// Raises alpha by 0.1 every 0.1 seconds until the image is opaque, about one second, then
		// waits 1.5 seconds before loading the Menu scene.
		while(youdied.transform.Find("Image").gameObject.GetComponent<CanvasRenderer>().GetAlpha() < 1)
		{
			alpha += 0.1f;
			youdied.transform.Find("Image").gameObject.GetComponent<CanvasRenderer>().SetAlpha(alpha);
			youdied.transform.Find("Text").gameObject.GetComponent<CanvasRenderer>().SetAlpha(alpha);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(1.5f);
		SceneManager.LoadScene("Menu");
	}
	/// <summary>
	/// Shows or hides the inventory canvas; Update passes the opposite of its current state.
	/// </summary>
	void Inventory(bool open)
	{
		inventory.enabled = open;
	}
}
