using UnityEngine;

public class ShowHP : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The bar's x-scale is the health fraction. For example, 50 out of 200 gives a scale of
        // 0.25.
        float hp = player.GetComponentInChildren<PlayerScript>().Health;
        float maxhp = player.GetComponentInChildren<PlayerScript>().maxHP;

        // Negative health is shown as an empty bar.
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
