/*
 * Tracks a count per item in items and, each frame, keeps the matching images in step with those
 * counts. An item with a count above zero gets its image moved into the first empty child whose
 * name contains Slot, along with an Amount label. An item that drops to zero loses its label and
 * goes back under the Items child. items and images are parallel arrays, so index x must mean the
 * same item in both. UseMed spends index 2 to heal the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

	public int[] items;
	public Image[] images;
	int slot = 1;
	public Font font;
	string slotstr;
	GameObject freeslot;
	public float money;
	// Use this for initialization
	void Start () 
	{
		slot = 1;
	}
	
	void Update () 
	{
		for(int x = 0;x<items.Length;x++)
		{
			// A child on the image means it still carries its Amount label, so this tear-down runs
			// once per emptied item.
			if(items[x] <= 0 && images[x].transform.childCount > 0)
			{
				images[x].enabled = false;
				Destroy(images[x].transform.Find("Amount").gameObject);
				images[x].transform.SetParent(gameObject.transform.Find("Items"));
			}
			if(items[x] > 0)
            {
                // Scans children in order for the first one whose name contains Slot and that
                // holds nothing; if none is free, freeslot keeps its last value.
                for (int y = 0; y < gameObject.transform.childCount; y++)
                {
                    if (gameObject.transform.GetChild(y).childCount <= 0 && gameObject.transform.GetChild(y).gameObject.name.Contains("Slot"))
                    {
                        freeslot = gameObject.transform.GetChild(y).gameObject;
                        break;
                    }
                    Debug.Log(freeslot);
                }
                // No child means no label yet, so the image is new to the bar and is placed and
                // labelled here; later frames only update the text.
                if (images[x].transform.childCount <= 0)
                {
                    images[x].transform.SetParent(freeslot.transform);
                    images[x].transform.position = freeslot.transform.position;
                    images[x].enabled = true;
                    GameObject amountObj = new GameObject("Amount");
                    Text text = amountObj.AddComponent<Text>();
                    // A count of 1 shows no number; for example 3 medkits show 3 and a single one
                    // shows a bare icon.
                    if (items[x] > 1)
                    {
                        text.text = items[x].ToString();
                    }
                    else
                    {
                        text.text = string.Empty;
                    }
                    amountObj.AddComponent<Outline>();
                    text.font = font;
                    text.color = Color.white;
                    text.alignment = TextAnchor.MiddleCenter;
                    text.fontSize = 50;
                    text.fontStyle = FontStyle.Bold;
                    amountObj.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 1);
                    // The label is positioned 17 units left of and below the slot centre before it
                    // is parented, so it sits at the slot's lower left.
                    amountObj.transform.position = new Vector3(freeslot.transform.position.x - 17, freeslot.transform.position.y - 17, freeslot.transform.position.z);
                    amountObj.transform.SetParent(images[x].transform);
                }
                else if (images[x].transform.childCount >= 1)
                {
                    Text text = images[x].transform.Find("Amount").GetComponent<Text>();
                    if (items[x] > 1)
                    {
                        text.text = items[x].ToString();
                    }
                    else
                    {
                        text.text = string.Empty;
                    }
                }
                slot++;
            }
		}
		slot = 1;
	}

	public void UseMed ()
	{
		if(items[2] > 0)
		{
			items[2]--;
			// Heals 50 and then clamps at 100: from 70 health the sum of 120 is cut back to 100.
			GameObject.Find("MainCharacter").GetComponent<PlayerScript>().Health += 50;
			if(GameObject.Find("MainCharacter").GetComponent<PlayerScript>().Health > 100)
			{
				GameObject.Find("MainCharacter").GetComponent<PlayerScript>().Health = 100;
			}
		}
	}
}
