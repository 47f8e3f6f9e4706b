/*
 * Spawns enemies at this position on a timer while the Waves object still has enemies left to
 * place in the wave. Each spawn takes one from currentwaveamount and adds one to alive. The
 * interval is set by enemy name and shrinks when the round changes.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public float rdy;
    public GameObject enemy;
    public float dropspeed;

    public GameObject gm;
    public float alive;
    public float previous;
    // Start is called before the first frame update
    void Start()
    {
        alive = gm.GetComponent<Waves>().alive;
        if (enemy.name == "Speedster")
        {
            dropspeed = 3f;
            // Enemy names without a case keep the inspector dropspeed and a ready time of zero, so
            // they spawn on the first frame.
            rdy = Time.time + dropspeed;
        }
        else if (enemy.name == "Desperado")
        {
            dropspeed = 2f;
            rdy = Time.time + dropspeed;
        }
        else if(enemy.name == "UFO")
        {
            dropspeed = 10f;
            rdy = Time.time + dropspeed;
        }
    }

    void Update()
    {
        alive = gm.GetComponent<Waves>().alive;
        if (Time.time > rdy && gm.GetComponent<Waves>().currentwaveamount > 0)
        {
            Instantiate(enemy, gameObject.transform.position, gameObject.transform.rotation);
            gm.GetComponent<Waves>().currentwaveamount -= 1;
            gm.GetComponent<Waves>().alive += 1;
            if (previous != gm.GetComponent<Waves>().round)
            {
                // The cut adds up over rounds: a Speedster at 3 s becomes 2.9 in round 1, 2.7 in
                // round 2 and 2.4 in round 3, applied at the first spawn after each change.
                dropspeed = dropspeed - (gm.GetComponent<Waves>().round * 0.1f);
                previous = gm.GetComponent<Waves>().round;
            }
            // The interval never goes below 0.2 seconds.
            if (dropspeed < 0.2f) dropspeed = 0.2f;
            Debug.Log(dropspeed);
            rdy = Time.time + dropspeed;
        }
    }
}
