/*
 * Drops up to 60 copies of the ammo prefab, one every 0.5 s starting a second after Start, each at
 * a random x offset within 2 units of this object.
 */
using UnityEngine;

public class MainMenuDropper : MonoBehaviour
{
    float nextdrop;
    public GameObject ammo;
    float rndm;
    float amount;
    // Use this for initialization
    void Start()
    {
        nextdrop = Time.time + 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (nextdrop < Time.time)
        {
            if(amount < 60)
            {
                amount += 1; 
                rndm = Random.Range(-2f, 2f);

                Vector3 spawn = new Vector3(transform.position.x + rndm, transform.position.y, transform.position.z);
                Instantiate(ammo, spawn, transform.rotation);
                nextdrop = Time.time + .5f;
            }
            
        }

    }
}
