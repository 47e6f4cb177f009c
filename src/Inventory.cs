/*
 * Collects snowballs while the player stands in a Snow Pile trigger. Entering slows the player to
 * speed 2 and starts a timer. Each full second, Update takes one ball from the pile, adds it to
 * the count, shows its icon and repairs self damage. Leaving clears the pile, and Update then
 * restores speed 4.
 */
using UnityEngine;
public class Inventory : MonoBehaviour {
    public PlayerControllerSF pc;
    public int maxSnowballs=3;
    public int currentSnowballs=0;
	private float StartingTime;
	private float CurrentTime;
	private bool loadingInv = false;
	public Fillinventory fi;

	private SnowPile sp;

    void Update () {
		CurrentTime = Time.time;

		if (loadingInv && (CurrentTime - StartingTime >= 1f) && !IsInventoryFull () && sp != null) {
			//if there is self damage, repairing restores 5 of it.
			if(pc.selfDamage>0)
			{
				pc.UpdateHealth (5);
				pc.selfDamage -= 5;
			}
			pc.ChangeRepair(true);
			// The icon goes before the count changes, because addSnowballImg picks its image from
			// the current count.
			fi.addSnowballImg ();
			sp.TakeSnowBall ();
			ChangeInventoryAmount (1);

			StartingTime = CurrentTime;
		} else if (sp == null && pc.speed == 2f)
			pc.speed = 4;
    }

    public bool IsInventoryFull() {
        return currentSnowballs == maxSnowballs;
    }
    public bool IsInventoryEmpty() {
        return currentSnowballs == 0;
    }
    public void ChangeInventoryAmount(int change)
    {
        // The result is clamped to 0..3; for example, 2 + 5 gives 3.
        currentSnowballs = (currentSnowballs + change >= 3) ?  3 : (currentSnowballs + change <= 0) ?  0 : currentSnowballs + change;
    }

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Snow Pile") {
			pc.speed = 2f;
			StartingTime = Time.time;
			loadingInv = true;
			sp = other.GetComponentInParent<SnowPile> ();
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Snow Pile") {
			loadingInv = false;
			pc.ChangeRepair(false);
			sp = null;
		}
	}
}
