using UnityEngine;

/// <summary>
/// Tracks the player's x only; y and z stay fixed at 0.8 and -10.
/// </summary>
public class CameraFollor : MonoBehaviour {
    float posY = .8f;
    float posZ = -10f;
    
   GameObject plr;
    public bool indoor;
    float minposX;
    float maxposX;
    public Camera currentcam;
    // Use this for initialization
    void Start()
    {
        plr = GameObject.Find("MainCharacter");
        currentcam = Camera.main;
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Needs an object named "MainCharacter" in the scene, or plr stays null here.
        transform.position = new Vector3(plr.transform.position.x, posY, posZ);
	}

}
