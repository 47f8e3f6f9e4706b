/*
 * Fades the blackscreen image to opaque, loads the scene named FirstScene, then fades the image
 * back to clear. Awake keeps the parent canvas alive across scene loads, so this object and its
 * coroutine keep running after the load. The clicked flag lets only the first StartLevelFunction
 * call run the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Alpha0 : MonoBehaviour {
    public Image blackscreen;
    private bool clicked;
    private float alpha;
    // Use this for initialization
    void Awake () {
        gameObject.transform.parent.GetComponent<Canvas>().enabled = true;
        DontDestroyOnLoad(gameObject.transform.parent.gameObject);
        gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
    }

    public void StartLevelFunction () {
        StartCoroutine(fade()); 
    }
	
	public IEnumerator fade () {
        if (!clicked)
        {
            clicked = true;
            // Alpha rises by 0.01 per 0.01 s wait, so the fade takes about 100 steps.
            while (blackscreen.GetComponent<CanvasRenderer>().GetAlpha() < 1)
            {
                alpha += 0.01f;
                blackscreen.GetComponent<CanvasRenderer>().SetAlpha(alpha);
                yield return new WaitForSeconds(0.01f);
            }

            yield return new WaitForSeconds(0.1f);
            SceneManager.LoadScene("FirstScene");
            yield return new WaitForSeconds(0.1f);

            while (blackscreen.GetComponent<CanvasRenderer>().GetAlpha() > 0)
            {
                alpha -= 0.01f;
                blackscreen.GetComponent<CanvasRenderer>().SetAlpha(alpha);
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
}
