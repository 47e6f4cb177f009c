using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows up to three snowball icons, one per snowball held in the inventory.
/// </summary>
public class Fillinventory : MonoBehaviour {
    public Image img1;
    public Image img2;
    public Image img3;
    public Inventory inventory;
	// Use this for initialization
	public void Start () {
        img1.enabled = false;
        img2.enabled = false;
        img3.enabled = false;

    }
    //deletes a snowball UI element when SnowPile takes one
    public void deleteSnowballImg()
    {
		if(inventory.currentSnowballs==3) {
			img3.enabled=false;
		}
		else if(inventory.currentSnowballs==2){
			img2.enabled=false;
		}
		else if(inventory.currentSnowballs==1){
			img1.enabled=false;
		}
    }

    //adds a snowball UI element when SnowPile adds one
    public void addSnowballImg()
    {
        if (inventory.currentSnowballs == 0){
			img1.enabled=true;
		}
		else if(inventory.currentSnowballs==1){
			img2.enabled=true;
		}
		else if(inventory.currentSnowballs==2){
			img3.enabled=true;
		}
    }

}
