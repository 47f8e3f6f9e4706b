/*
 * Starts the next level through the black screen's Alpha0 component.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour
{
    public GameObject blackscreen;

    public void nextlevel()
    {
        blackscreen.GetComponent<Alpha0>().StartLevelFunction();
    }
}
