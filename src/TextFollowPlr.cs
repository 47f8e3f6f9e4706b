using UnityEngine;

/// <summary>
/// Keeps this object one unit above the first object tagged Player.
/// </summary>
public class TextFollowPlr : MonoBehaviour
{
    GameObject plr;
    float offset=1f;
    // Start is called before the first frame update
    void Start()
    {
        // Player is looked up once, in Start, so a player object replaced later will not be
        // followed.
        plr = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(plr.transform.position.x, plr.transform.position.y + offset, plr.transform.position.z); 
    }
}
