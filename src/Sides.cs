using UnityEngine;

/// <summary>
/// Side sensor under a PlayerController: tells whether this side touches a platform or crate, so
/// the player can't walk into it while in the air.
/// </summary>
public class Sides : MonoBehaviour
{
    private bool isColliding;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Platform") == true ||
            other.gameObject.CompareTag("Crate") == true)
        {
            isColliding = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Platform") == true ||
            other.gameObject.CompareTag("Crate") == true)
        {
            isColliding = false;
        }
    }

    public bool IsColliding()
    {
        return isColliding;
    }
}
