/*
 * Tracks whether the player is airborne from a trigger on the feet. Leaving a Platform-tagged
 * collider marks the parent PlayerControllerAW as jumping. Staying on one while marked jumping
 * clears the flag and plays the landing sound.
 */
using UnityEngine;

public class FeetAW : MonoBehaviour
{
    Rigidbody rigidbodyComponent;
    PlayerControllerAW playercontroller;
    // Start is called before the first frame update
    void Start()
    {
        rigidbodyComponent = GetComponentInParent<Rigidbody>();
        playercontroller =GetComponentInParent<PlayerControllerAW> ();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.CompareTag("Platform"))
        {
            // This check makes the landing sound play once per landing instead of on every physics
            // step the trigger stays in contact.
            if(playercontroller.IsJumping())
            {
                playercontroller.SetIsJumpung(false);
                playercontroller.landAudio.Play();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Platform"))
        {
            playercontroller.SetIsJumpung(true);
        }
    }
}
