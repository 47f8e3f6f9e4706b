/*
 * Types dialog sentences into a Merchant's text and waits for the player's answers. Message adds
 * one character every 0.015 s, waits for a click, then chains the next sentence, while
 * WaitForClick reads the answer that closes the dialog or opens the shop. All state lives on the
 * Merchant of the GameObject passed in, and behaviour branches on its parent's name,
 * MerchantCharacter or QuestCharacter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour {
    private string currentmessage;
	// Use this for initialization
	void Start () {
        
        
            }
	
	// Update is called once per frame
	void Update () {

    }

    public IEnumerator Message(string sentence, GameObject go)
    {

        // cantype stays false until after the click wait below.
        go.GetComponent<Merchant>().cantype = false;
        char[] strComplete = sentence.ToCharArray();
        go.GetComponent<Merchant>().text.text = string.Empty;
        for (int i = 0; i < strComplete.Length; i++)
        {
            go.GetComponent<Merchant>().text.text += strComplete[i];
            // Merchant sets exit when the dialog closes; here it blanks the text and is cleared so
            // that the next sentence can type.
            if (go.GetComponent<Merchant>().exit == true)
            {
                go.GetComponent<Merchant>().text.text = " ";
                go.GetComponent<Merchant>().exit = false;
                break;
            }

            // A click while typing shows the whole sentence at once.
            if (Input.GetMouseButtonUp(0))
            {
                go.GetComponent<Merchant>().text.text = sentence;
                break;
            }
            yield return new WaitForSeconds(0.015f);
        }
         go.GetComponent<Merchant>().messageturn++;
        if (go.transform.parent.name == "MerchantCharacter")
        {

            // An exalted merchant shows messages[1] and then messages[2], and asks its question
            // after the second one; otherwise the question follows the first sentence.
            if (go.GetComponent<Merchant>().messageturn == 2 && go.GetComponent<Merchant>().exalted == true)
            {
                go.GetComponent<Merchant>().waitforclick = StartCoroutine(WaitForClick(go));

            }
            else if (go.GetComponent<Merchant>().exalted == false)
            {
                go.GetComponent<Merchant>().waitforclick = StartCoroutine(WaitForClick(go));

            }
        }
        // The quest character asks only after its third sentence.
        if (go.GetComponent<Merchant>().messageturn == 3 && go.transform.parent.name == "QuestCharacter"){
                go.GetComponent<Merchant>().waitforclick = StartCoroutine(WaitForClick(go));

        } 
        yield return new WaitForSeconds(0.05f);
        // Waits through up to 500 waits of 0.01 s, at least five seconds, or until a click,
        // whichever comes first.
        for (int i = 0; i < 500; i++)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
                yield return new WaitForSeconds(0.01f);
            
        }
        yield return new WaitForSeconds(0.05f);
        go.GetComponent<Merchant>().cantype = true;
        if (go.transform.parent.name == "MerchantCharacter")
        {
            if(go.GetComponent<Merchant>().messageturn == 1 && go.GetComponent<Merchant>().exalted == true)
            {
                StartCoroutine(Message(go.GetComponent<Merchant>().messages[2], go));
            }
        }
        else
        {
            if (go.GetComponent<Merchant>().messageturn < go.GetComponent<Merchant>().messages.Count)
            {
                // messageturn indexes the next sentence: with three messages, turns 1 and 2 play
                // messages[1] and messages[2], and at turn 3 the chain stops.
                StartCoroutine(GameObject.Find("_GM").GetComponent<Dialog>().Message(go.GetComponent<Merchant>().messages[go.GetComponent<Merchant>().messageturn], go));

            }
        }

    }

    /// <summary>
    /// Polls every 0.01 s. For the exalted merchant, key 1 hides the dialog and opens the shop, and
    /// key 2 ends the wait. For a plain merchant a click hides the dialog. For the quest character
    /// a click opens the shop and hides the dialog, and key 2 ends the wait.
    /// </summary>
    public IEnumerator WaitForClick(GameObject go)
    {
        if (go.transform.parent.name == "MerchantCharacter")
        {
            if (go.GetComponent<Merchant>().exalted == true)
            {
                while (Input.GetKey(KeyCode.Alpha1) == false || Input.GetKey(KeyCode.Alpha2) == false)
                {
                    if (Input.GetKey(KeyCode.Alpha1))
                    {
                        go.GetComponent<Merchant>().dialogwindow.GetComponent<Canvas>().enabled = false;
                        go.GetComponent<Merchant>().characterimg.enabled = false;
                        go.GetComponent<Merchant>().shop.enabled = true;
                        break;
                    }
                    if (Input.GetKey("2"))
                    {
                        break;
                    }
                    yield return new WaitForSeconds(0.01f);
                }
            }
            else
            {
                while (!Input.GetMouseButtonDown(0))
                {
                    yield return new WaitForSeconds(0.01f);


                }
                go.GetComponent<Merchant>().dialogwindow.GetComponent<Canvas>().enabled = false;
                go.GetComponent<Merchant>().characterimg.enabled = false;
            }

        }
        else if (go.transform.parent.name == "QuestCharacter")
        {
            while (true)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    go.GetComponent<Merchant>().shop.enabled = true;
                    go.GetComponent<Merchant>().dialogwindow.GetComponent<Canvas>().enabled = false;
                    go.GetComponent<Merchant>().characterimg.enabled = false;
                    break;
                }
                if (Input.GetKey("2"))
                {
                    break;
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

    }


}
