/*
 * Tracks whether the parent player is grounded: while this trigger touches a Platform- or
 * Crate-tagged collider it clears the PlayerController's in-air flag, and leaving one sets the
 * flag again.
 */
using UnityEngine;

public class Feet : MonoBehaviour
{
    private Rigidbody rigidbodyComponent;
    private PlayerController playercontroller;
    // Start is called before the first frame update
    void Start()
    {
        rigidbodyComponent = GetComponentInParent<Rigidbody>();
        playercontroller = GetComponentInParent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerStay(Collider other)
    {

        if (other.gameObject.CompareTag("Platform") == true ||
            other.gameObject.CompareTag("Crate") == true)
        {
            if(playercontroller.IsInAir() == true)
            {
                playercontroller.SetIsInAir(false);
            }
            
        }
    }
    private void OnTriggerExit(Collider other)
    {

        if (other.gameObject.CompareTag("Platform") == true ||
            other.gameObject.CompareTag("Crate") == true)
        {
            // Leaving one surface while still on another sets in-air here, but the next
            // OnTriggerStay on the remaining surface clears it again.
            playercontroller.SetIsInAir(true);
        }
    }
}
