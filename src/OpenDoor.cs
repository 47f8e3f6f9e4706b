/*
 * Moves the player through a door when they stand in its trigger and press E, with a screen fade
 * and a camera switch. The trigger callbacks track whether the player object is inside and show
 * either the prompt text or a sibling "Locked" text. Update starts the Opendoor coroutine, which
 * fades, waits, teleports the player to the Door object and swaps cameras. Start must first
 * collect the cameras under the cameras object and leave only the one named "Main Camera" enabled.
 * Lock and Unlock flip the flag that Update and the trigger callbacks check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenDoor : MonoBehaviour
{
    public Animator anim;
    public GameObject Door;
    private bool triggerEntered = false;
    private GameObject plr;
    public Text text;
    public bool totheoutside;
    public int HouseNr;
    /// <summary>
    /// Set back to true at the end of the one-second wait, so a second press of E during the fade
    /// starts no second coroutine.
    /// </summary>
    private bool canentertimer = false;

    public bool locked;

    //spectator mode
    public List<Camera> cams;
    Camera maincam;
    public GameObject cameras;
    void Start()
    {
        canentertimer = true;
        cams = new List<Camera>();

        // Each camera child starts disabled except "Main Camera", whose CameraFollor gets it as
        // the current camera.
        for (int i = 0; i < cameras.transform.childCount; i++)
        {
            Debug.Log(cameras.transform.GetChild(i).gameObject);
            if (cameras.transform.GetChild(i).GetComponent<Camera>() != null) cams.Add(cameras.transform.GetChild(i).gameObject.GetComponent<Camera>());
            //get maincamera
            if (cams[i].name == "Main Camera")
            {
                maincam = cams[i];
                maincam.gameObject.GetComponent<CameraFollor>().currentcam = cams[i];
                cams[i].enabled = true;
            }
            else
            {
                cams[i].enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (plr != null)
        {
            // plr is set only by MainCharacter entering or leaving, so only the player can open
            // the door.
            if (Input.GetKeyDown(KeyCode.E) && triggerEntered == true && canentertimer && !locked && plr.name == "MainCharacter")
            {
                StartCoroutine(Opendoor());
            }
        }
    }
    /// <summary>
    /// Only the object named "MainCharacter" counts, so other colliders neither show the prompt nor
    /// set plr.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name != "MainCharacter") return;
        triggerEntered = true;
        if (!locked)
        {
            text.enabled = true;
        }
        else
        {
            // The "Locked" text is looked up as a sibling of the prompt text, under the same
            // parent.
            text.transform.parent.Find("Locked").GetComponent<Text>().enabled = true;
        }
        
        plr = other.gameObject;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name != "MainCharacter") return;
        triggerEntered = false;
        text.enabled = false;
        text.transform.parent.Find("Locked").GetComponent<Text>().enabled = false;
        plr = other.gameObject;
    }


    private IEnumerator Opendoor()
    {



        //get BlackImage and fade to black
        anim.Play("Fade");

        //door open
        canentertimer = false;
        // The teleport waits until the fade has had a second to darken the screen.
        yield return new WaitForSeconds(1);
        canentertimer = true;

        //player move
        plr.transform.position = Door.transform.position;

        //fade back
        anim.Play("Fade1");

        //enter to the inside of a house
        if (!totheoutside)
        {
            // The inside camera is the one whose object name matches this door's parent, so each
            // house's door and its camera must share that name; CameraFollor is told which camera
            // is now active.
            Camera.main.enabled = false;
            for (int i = 0; i < cams.Count; i++)
            {
                if (cams[i].gameObject.name == transform.parent.name)
                {
                    
                    maincam.GetComponent<CameraFollor>().currentcam = cams[i];
                    cams[i].enabled = true;
                    break;
                }
            }

            //when player opens the door into the dungeon activate goat
            if (gameObject.transform.parent.name == "SexDungeon" && GameObject.Find("GoatBoss") != null)
            {
                GameObject.Find("GoatBoss").GetComponent<GoatBoss>().enabled = true;
            }
        }
        //outside
        else if (totheoutside)
        {
            // Leaving turns off whichever camera CameraFollor records as current and returns to
            // the main camera.
            maincam.GetComponent<CameraFollor>().currentcam.enabled = false;
            maincam.enabled = true;
        }


    }


    //for scans and keys
    public void Unlock()
    {
        locked = false;
    }

    public void Lock()
    {
        locked = true;
    }
}
