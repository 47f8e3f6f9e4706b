/*
 * Fires bullets at the player while they are inside this trigger, at most one every 0.2 seconds.
 * Enter and Stay share the same aiming and cooldown steps through the ready time.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject bullet;

    private float ready;
    private GameObject other;
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        other = collision.gameObject;


        if (collision.name == "MainCharacter")
        {
            if (Time.time > ready)
            {
                // The aim point is one unit below the player's position.
                Vector3 diff = new Vector3(collision.transform.position.x, collision.transform.position.y - 1, collision.transform.position.z) - transform.position;
                diff.Normalize();

                // Atan2 of the direction gives the z angle in degrees, e.g. straight down is -90,
                // so the bullet sprite faces its path.
                float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                Quaternion rotation = Quaternion.Euler(0f, 0f, rot_z);
                // The bullet appears at the parent's position but flies along the direction
                // measured from this object.
                GameObject bul = Instantiate(bullet, transform.parent.position, rotation);
                // The speed is multiplied by the fixed physics step, so it does not depend on the
                // frame rate: 1000 × 0.02 = 20 units per second.
                bul.GetComponent<Rigidbody2D>().velocity = (new Vector3(collision.transform.position.x, collision.transform.position.y - 1, collision.transform.position.z) - transform.position).normalized * 1000 * Time.fixedDeltaTime;
                // ready holds the earliest time of the next shot; Stay fires again only once
                // Time.time passes it.
                ready = Time.time + 0.2f;
                // Each bullet is destroyed two seconds after it is fired, whether or not it hits
                // anything.
                Destroy(bul, 2);
            }
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        other = collision.gameObject;

        if (collision.name == "MainCharacter")
        {
            if (Time.time > ready)
            {
                Vector3 diff = new Vector3(collision.transform.position.x, collision.transform.position.y-1, collision.transform.position.z) - transform.position;
                diff.Normalize();

                float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                Quaternion rotation = Quaternion.Euler(0f, 0f, rot_z);
                GameObject bul = Instantiate(bullet, transform.parent.position, rotation);
                bul.GetComponent<Rigidbody2D>().velocity = (new Vector3(collision.transform.position.x, collision.transform.position.y-1, collision.transform.position.z) - transform.position).normalized * 1000 * Time.fixedDeltaTime;
                ready = Time.time + 0.2f;
                Destroy(bul, 2);
            }    
        }
    }
}
