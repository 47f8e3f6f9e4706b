/*
 * FadeToLevel fires the animator's FadeOut trigger and stores the scene name; OnFadeComplete loads
 * that scene one second after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelChanger : MonoBehaviour {

    public Animator animator;
    private string levelToLoad;
	
	// Update is called once per frame
	void Update () {
		
	}

    public void FadeToLevel (string level)
    {
        animator.SetTrigger("FadeOut");
        levelToLoad = level;
    }

    public IEnumerator OnFadeComplete()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(levelToLoad);
    }
}
