using UnityEngine;

/// <summary>
/// A snow pile that moves backwards through its Rigidbody and is destroyed once it passes z = -16.
/// </summary>
public class SnowPileAW : MonoBehaviour
{
    //size of the model (height, width, depth)
    Vector3 modelsize;
    //trasform of the model
    Transform modelTransform;
    ScrollingTreesNSnow spawner;
    int spawnID;
    //components
    Rigidbody thepile;
    Transform pos;
    public float Speed = 10.0f;
    Vector3 movement = new Vector3(0, 0, 1);

    void Start()
    {
        thepile = GetComponent<Rigidbody>();
        pos = GetComponent<Transform>();
        spawner = GameObject.Find("EnviromentSpawner").GetComponent<ScrollingTreesNSnow>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.z < -16)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // MovePosition is called from Update, so the step length follows the frame time.
            thepile.MovePosition(this.transform.position - movement * Speed * Time.deltaTime);
        }
    }

    //set spawnID
    public void SetID(int id)
    {
        spawnID = id;
    }
    public void SetSpeed(float newspeed)
    {
        Speed = newspeed;
    }
}
