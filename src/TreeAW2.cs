/*
 * Moves the second scenery tree type toward negative Z at Speed each frame, with no overlap shift.
 * At z -14 it destroys itself and decrements the spawner's noTree so a new pair is created. All
 * movement stops once Player 1 reports the game is over.
 */
using UnityEngine;

public class TreeAW2 : MonoBehaviour
{
    //size of the model (height, width, depth)
    Vector3 modelsize;
    //trasform of the model
    Transform modelTransform;
    ScrollingTreesNSnow spawner;
    int spawnID;
    //components
    Rigidbody thetree;
    Transform pos;
    Vector3 thispos;
    public float Speed = 10.0f;
    Vector3 movement = new Vector3(0, 0, 1);
    PlayerControllerAW player1;

    void Start()
    {
        pos = GetComponent<Transform>();
        spawner = GameObject.Find("EnviromentSpawner").GetComponent<ScrollingTreesNSnow>();
        // The random height factor between 0.9 and 1.1 varies the row, while x and z scale are
        // reset to 1.
        pos.localScale = new Vector3(1, Random.Range(0.9f, 1.1f), 1);
        player1 = GameObject.Find("Player 1").GetComponent<PlayerControllerAW>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!player1.isOver)
        {
            if (this.transform.position.z <= -14)
            {
                Destroy(this.gameObject);
                // Each destroyed tree lowers noTree by one. Losing a pair takes it from 88 to 86,
                // which triggers one refill pair at z 74.
                spawner.noTree -= 1;
            }
            else
            {
                this.transform.Translate(-movement * Speed * Time.deltaTime);
            }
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
