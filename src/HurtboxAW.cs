/*
 * Handles what touches the racing player. A Shove collider pushes the player away from the
 * opponent's side and triggers the controller's shoved animation. An Obstacle costs one health
 * unless the controller is invincible, then either starts the flashing or, at zero health, flings
 * the body and calls Die. Update resizes the box to follow ducking.
 */
using UnityEngine;


public class HurtboxAW : MonoBehaviour
{

    private PlayerControllerAW playerController;
    private Rigidbody rigidbodyComponent;
    private Vector3 duckScale = new Vector3(0f, 0.25f, 0f);
    private Vector3 duckPosition = new Vector3(0f, 0.25f, 0f);

    public GameObject opponent;
    private float shovePower = 10f;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GetComponentInParent<PlayerControllerAW>();
        rigidbodyComponent = GetComponentInParent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // A duck shrinks in two steps, 1 to 0.75 to 0.5, halving the box as the collider is;
        // standing up gives both steps back.
        if (playerController.IsDucking() && transform.localScale.y >= 0.75f)
        {
            transform.localScale = transform.localScale - duckScale;
            transform.position = transform.position - duckPosition;
        }
        else if (!playerController.IsDucking() && transform.localScale.y < 1f)
        {
            transform.localScale = transform.localScale + duckScale;
            transform.position = transform.position + duckPosition;
        }

    }

    // Shove and obstacle collisions
    private void OnTriggerEnter(Collider other)
    {
        
        if (other.name.Contains("Shove") == true)
        {
            // When both players share the same x neither branch runs, so no force is added but the
            // shoved sound still plays.
            if(opponent.transform.position.x < transform.position.x)
            {
                rigidbodyComponent.AddForce(Vector3.right * shovePower, ForceMode.VelocityChange);
                playerController.GotShoved("right");
            }else if (opponent.transform.position.x > transform.position.x)
            {
                rigidbodyComponent.AddForce(-Vector3.right * shovePower, ForceMode.VelocityChange);
                playerController.GotShoved("left");

            }
            playerController.shovedAudio.Play();
        }

        
        if (other.CompareTag("Obstacle") == true && !playerController.isInvincible)
        {

            playerController.UpdateHealth(-1);
            // Setting this blocks further obstacle hits until the controller's Update clears it
            // after three seconds.
            playerController.isInvincible = true;
            Debug.Log("hit an obstacle");


            if(playerController.GetHealth() > 0)
            {
                playerController.FlashStart();
            }
            else
            {
                
                // Spins the body and sends it up and back along -z at 10 units per second on each
                // axis before Die plays its animation.
                rigidbodyComponent.AddTorque(Vector3.right * 5 + Vector3.up * 2, ForceMode.VelocityChange);
                rigidbodyComponent.AddForce((Vector3.up - Vector3.forward) * 10, ForceMode.VelocityChange);

                playerController.Die();
            }
            playerController.wallAudio.Play();
        }
    }
}
