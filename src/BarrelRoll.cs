/*
 * Spins this object about the world Y axis while rocking the assigned parent back and forth about
 * world Z, starting in a random direction.
 */
using UnityEngine;


public class BarrelRoll : MonoBehaviour
{
    Transform parentTransform;
    public GameObject parent;
    float rotSpeed = 25;
    float wiggleSpeed = 25;
    // Start is called before the first frame update
    void Start()
    {
        if(Random.Range(0,2)==1)
        {
            wiggleSpeed = -wiggleSpeed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The check compares the rotation quaternion's z component, not an angle in degrees, and
        // reverses the rocking when it passes either bound.
        if(parent.transform.rotation.z >= 0.055555556f || parent.transform.rotation.z <= -0.055555556f)
        {
            wiggleSpeed = -wiggleSpeed;
        }
        parent.transform.Rotate(0, 0, wiggleSpeed * Time.deltaTime, Space.World);
        this.transform.Rotate(0, rotSpeed * Time.deltaTime, 0, Space.World);
    }

    /// <summary>
    /// This multiplies rather than sets, so repeated calls compound: the base 25 with speed 10
    /// gives 250 degrees per second.
    /// </summary>
    public void SetRotSpeed(float speed)
    {
        rotSpeed *= speed;
    }
}
