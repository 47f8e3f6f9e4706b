using UnityEngine;

public class Hide : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Hides this sprite once the parent is hidden; nothing here shows it again.
        if(gameObject.transform.parent.GetComponent<SpriteRenderer>().enabled == false){
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
	}
}
