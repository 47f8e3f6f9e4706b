using UnityEngine;

/// <summary>
/// Redraws the inventory's money every frame.
/// </summary>
public class ShowMoney : MonoBehaviour
{
    public GameObject inventory;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        gameObject.GetComponent<UnityEngine.UI.Text>().text = "$" + inventory.GetComponent<Inventory>().money.ToString();
    }
}
