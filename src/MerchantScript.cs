/*
 * Lays out shop items and sells them into the inventory. Each frame, an item image with no child
 * is moved onto the Slot child with the matching number (index 0 goes to Slot1) and given a yellow
 * Cost label from prices. Once the image has that child, it is left alone. Buy charges a fixed
 * cost per item index and, if money covers it, adds one at that index of Inventory.items, so shop
 * and inventory indices must match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MerchantScript : MonoBehaviour {

	public Image[] items;
	public float[] prices;
	float cost;
	public GameObject inventory;
	public Font font;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int x = 0;x<items.Length;x++)
		{
			if(items[x].transform.childCount < 1)
			{
				string slot = "Slot" + (x + 1);
				items[x].transform.position = gameObject.transform.Find(slot).position;
				items[x].enabled = true;

				GameObject costObj = new GameObject("Cost");
				Text text = costObj.AddComponent<Text>();
				costObj.AddComponent<Outline>();
				text.text = "$" + prices[x].ToString();
				text.font = font;
				text.raycastTarget = false;
				text.color = Color.yellow;
				text.alignment = TextAnchor.MiddleCenter;
				text.fontSize = 40;
				text.fontStyle = FontStyle.Bold;
                costObj.GetComponent<RectTransform>().localScale = new Vector3(0.01f, 0.01f, 1);
                costObj.transform.position = new Vector3(gameObject.transform.Find(slot).position.x - 0.3f, gameObject.transform.Find(slot).position.y - 0.2f, gameObject.transform.Find(slot).position.z);
				// After both parenting calls the label ends up under the image, and that child is
				// what marks the item as done.
				costObj.transform.SetParent(gameObject.transform.Find(slot));
				costObj.transform.SetParent(items[x].transform);
			}
		}
	}

	public void Buy (int item)
	{
		if(item == 0)
		{
			cost = 5f;
		}
		if(item == 1)
		{
			cost = 20f;
		}
		if(item == 2)
		{
			cost = 15f;
		}
		if(item == 3)
		{
			cost = 2f;
		}
		if(item == 4)
		{
			cost = 7f;
		}
		// A purchase that leaves exactly zero is allowed: with 20 money, item 1 at 20 is bought.
		if(inventory.GetComponent<Inventory>().money - cost >= 0)
		{
			inventory.GetComponent<Inventory>().items[item]++;
			inventory.GetComponent<Inventory>().money -= cost;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
