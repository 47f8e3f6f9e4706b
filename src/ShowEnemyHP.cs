/*
 * Scales a health bar on x to the enemy's health fraction, reading the enemy as this object's
 * grandparent.
 */
using UnityEngine;

public class ShowEnemyHP : MonoBehaviour
{
    // Start is called before the first frame update

    float hp;
    float maxhp;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GameObject enemy = transform.parent.parent.gameObject;
        if (enemy.name == "GoatBoss")
        {
            hp = enemy.GetComponent<GoatBoss>().hp;
            // GoatBoss has no max read here, so its full bar is 1500 hp.
            maxhp = 1500;
        }
        else
        {
            hp = enemy.GetComponent<AI>().hp;
            maxhp = enemy.GetComponent<AI>().maxhp;
        }

        // Negative health would give a negative scale and flip the bar, so at or below zero it is
        // held at zero width.
        if (hp / maxhp <= 0)
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(hp / maxhp, 1, 1);
        }
    }
}
