/*
 * Moves this Rigidbody2D toward target[current] at speed units per second while start is true, and
 * sets the Walking animator flag. When the x positions match, or start is false, current advances
 * and wraps; with three targets, (2 + 1) % 3 = 0.
 */
using UnityEngine;

public class MilitaryAIScript : MonoBehaviour {
    public Transform[] target;

    public float speed;
    public bool start;

    private int current;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x != target[current].position.x && start == true)
        {
            Vector3 pos = Vector3.MoveTowards(transform.position, target[current].position, speed * Time.deltaTime);
            GetComponent<Rigidbody2D>().MovePosition(pos);
            if(GetComponent<Animator>().GetBool("Walking") == false)
            {
                GetComponent<Animator>().SetBool("Walking", true);
            }
        }
        else
        {
            current = (current + 1) % target.Length;

        }
    }
}
