/*
 * Each frame, turns this object's GraphicRaycaster on exactly while the inv canvas is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideOnDemand : MonoBehaviour {
 
	public Canvas inv;
	void Start () {}
	void Update () {
		if(inv.enabled == true)
			{
				gameObject.GetComponent<GraphicRaycaster>().enabled = true;
			}
		else
				gameObject.GetComponent<GraphicRaycaster>().enabled = false;
	}
	
}
