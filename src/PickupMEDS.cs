/*
 * Heals the player who touches it by reward, capped at their maxHP, and then removes itself.
 */
using UnityEngine;

public class PickupMEDS : MonoBehaviour
{
    public float maxhp;
    public float hp;
    public float reward;
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            float hpTo;
            float maxHPTo;
            hpTo = collision.gameObject.GetComponent<PlayerScript>().Health;
            maxHPTo = collision.gameObject.GetComponent<PlayerScript>().maxHP;
            collision.gameObject.GetComponent<PlayerScript>().Health = collision.gameObject.GetComponent<PlayerScript>().Health + reward;
            if (collision.gameObject.GetComponent<PlayerScript>().Health > maxHPTo)
            {
                float difference;
                // With hpTo still the health from before the heal, hpTo - (hpTo - max) equals max:
                // at 90 of 100 with reward 25, health becomes 115 and is then set to 100.
                difference = hpTo - maxHPTo;
                hpTo = hpTo - difference;
                collision.gameObject.GetComponent<PlayerScript>().Health = hpTo;
            }
            Destroy(gameObject);
        }
    }
}
