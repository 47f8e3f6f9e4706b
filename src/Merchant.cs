/*
 * Controls a talking character's dialog and shop canvases. The trigger enter and exit handlers
 * track whether MainCharacter is nearby, and while it is, E toggles the dialog window. Opening the
 * window starts a Message coroutine from the Dialog on _GM, with messages[1] when exalted and
 * messages[0] otherwise. exit, cantype, messageturn, exalted and waitforclick are shared with that
 * Dialog, which reads and writes them while typing and waiting. lastcoroutine and waitforclick
 * hold the running coroutines so they can be stopped on close or exit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Merchant : MonoBehaviour
{

    GameObject plr;
    public Text text;
    public Text interact;
    public Canvas dialogwindow;
    public Canvas shop;
    bool open = false;
    public Image characterimg;
    /// <summary>
    /// Set to stop a sentence in progress; Dialog clears it when it sees it.
    /// </summary>
    public bool exit;
    /// <summary>
    /// Counts the sentences finished in this visit and is reset to 0 only on leaving the trigger.
    /// </summary>
    public int messageturn;
    public Canvas inventory;
    public bool cantype = false;
    Coroutine lastcoroutine;
    public List<string> messages;
    public Coroutine waitforclick;
    public bool exalted;

    // Use this for initialization
    void Start()
    {
        cantype = true;

    }

    // Update is called once per frame
    void Update()
    {
        // plr is set only by the player's own collider, so the prompt is the player's.
        if (plr != null)
        {
            if (plr.name == "MainCharacter")
            {
                interact.enabled = true;
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // E also hides the inventory canvas whenever it is showing.
                    if (inventory.enabled != false)
                    {
                        inventory.enabled = false;
                    }
                    if (dialogwindow.enabled == true)
                    {
                        open = false;
                        exit = true;
                        cantype = false;
                        if (lastcoroutine != null)
                        {
                            StopCoroutine(lastcoroutine);
                            lastcoroutine = null;
                        }
                        if (waitforclick != null)
                        {
                            StopCoroutine(waitforclick);
                            waitforclick = null;
                        }
                    }
                    else
                    {
                        cantype = true;
                        open = true;
                        exit = false;
                    }
                    // When closing, ShowDialog stops both coroutines again; when opening, exalted
                    // takes precedence over cantype.
                    ShowDialog(open);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name != "MainCharacter") return;
        exit = false;
        plr = other.gameObject;
        cantype = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name != "MainCharacter") return;
        cantype = false;
        // Leaving resets the conversation, so a return visit starts again at the first message.
        messageturn = 0;
        interact.enabled = false;
        plr = null;
        exit = true;
        shop.enabled = false;
        dialogwindow.enabled = false;
        characterimg.enabled = false;
        if (lastcoroutine != null)
        {
            StopCoroutine(lastcoroutine);
            lastcoroutine = null;
        }
        if (waitforclick != null)
        {
            StopCoroutine(waitforclick);
            waitforclick = null;
        }

    }
    void ShowDialog(bool open)
    {
        dialogwindow.enabled = open;
        characterimg.enabled = open;
        // The text is cleared on both open and close, so a reopened window never shows the old
        // sentence first.
        text.text = string.Empty;
        if (open == false)
        {
            if (lastcoroutine != null)
            {
                StopCoroutine(lastcoroutine);
                lastcoroutine = null;
            }

            if (waitforclick != null)
            {
                StopCoroutine(waitforclick);
                waitforclick = null;
            }
        }

        else if (exalted == true)
        {
          if(lastcoroutine != null)
            {
                StopCoroutine(lastcoroutine);
                lastcoroutine = null;
            }

            if (waitforclick != null)
            {
                StopCoroutine(waitforclick);
                waitforclick = null;
            }
            // messages needs at least two entries here, and three for the exalted chain that
            // Dialog runs next.
            lastcoroutine = StartCoroutine(GameObject.Find("_GM").GetComponent<Dialog>().Message(messages[1], gameObject));
        }

        else if (cantype == true)
        {

            if (lastcoroutine != null)
            {
                StopCoroutine(lastcoroutine);
                lastcoroutine = null;
            }

            if (waitforclick != null)
            {
                StopCoroutine(waitforclick);
                waitforclick = null;
            }
            // The returned Coroutine is kept so that a later close or exit can stop the typing.
            lastcoroutine = StartCoroutine(GameObject.Find("_GM").GetComponent<Dialog>().Message(messages[0], gameObject));
        }

    }
}
