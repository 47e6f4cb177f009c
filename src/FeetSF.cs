/*
 * Trigger under the player that tells PlayerControllerSF whether it stands on a Platform or Crate.
 */
using UnityEngine;

public class FeetSF : MonoBehaviour {

	private Rigidbody rigidbodyComponent;
	private PlayerControllerSF playercontroller;
    // Use this for initialization
    void Start () {
		rigidbodyComponent = GetComponentInParent<Rigidbody>();
		playercontroller = GetComponentInParent<PlayerControllerSF>();
    }
    void Update () {
	}

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Platform") || other.gameObject.CompareTag("Crate")) {
			// Grounding is only set back while HaveJumped is true.
			if (playercontroller.HaveJumped())
	            playercontroller.SetIsInAir(false);
        }
    }
    void OnTriggerExit(Collider other)
    {
			if (other.gameObject.CompareTag("Platform") || other.gameObject.CompareTag("Crate")) {
				// Leaving any one such collider marks the player airborne, even while another is
				// still touched.
				playercontroller.SetIsInAir(true);
			}
    }

}
