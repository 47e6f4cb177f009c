/*
 * Pushes a crate's rigidbody when a punch or kick hitbox enters its trigger, scaling an instant
 * velocity change by the hitbox's stored direction and playing the matching sound.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    Rigidbody crate;

    public AudioSource crateKickedSound;
    public AudioSource cratePunchedSound;


    // Start is called before the first frame update
    void Start()
    {
        crate = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Punch") == true)
        {
            // With direction -1 the crate's x velocity changes by -5 at once; a direction left at
            // its default of 0 gives no sideways push.
            crate.AddForce(Vector3.right * 5 * other.GetComponent<HitBox>().GetDirection(), ForceMode.VelocityChange);
            cratePunchedSound.Play();
        }
        if (other.name.Contains("Kick") == true)
        {
            crate.AddForce(Vector3.right * 10 * other.GetComponent<HitBox>().GetDirection() + Vector3.up * 10, ForceMode.VelocityChange);
            crateKickedSound.Play();
        }

    }
}
