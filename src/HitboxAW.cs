using UnityEngine;

/// <summary>
/// A trigger hitbox whose enter handler takes no action.
/// </summary>
public class HitboxAW : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     void OnTriggerEnter(Collider other)
    {
    }
}
