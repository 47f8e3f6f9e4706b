/*
 * Blinks this sprite off and on twice, one second after each trigger, with triggers a random 10 to
 * 29 s apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flickering : MonoBehaviour {
    float rdy;
	
	// Update is called once per frame
	void Update () {
        // Range with ints excludes 30; rdy starts at 0, so the first flicker is scheduled on the
        // first frame.
        int secs = Random.Range(10, 30);
        if (rdy < Time.time)
        {
            rdy = Time.time + secs;
            StartCoroutine(flick());
        }
        
	}



    IEnumerator flick ()
    {
        yield return new WaitForSeconds(1);
        transform.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        transform.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        transform.GetComponent<SpriteRenderer>().enabled = true;
    }
}
