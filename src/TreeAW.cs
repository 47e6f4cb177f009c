/*
 * Moves a scenery tree toward negative Z at Speed every frame until it reaches z -14. There it
 * destroys itself and lowers the spawner's noTree count, which makes ScrollingTreesNSnow add a
 * replacement pair. Its height is randomised at Start, and movement stops once Player 1 reports
 * the game is over.
 */
using UnityEngine;

public class TreeAW : MonoBehaviour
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
    bool isMoved;
    PlayerControllerAW player1;

    void Start()
    {
        pos = GetComponent<Transform>();
        spawner = GameObject.Find("EnviromentSpawner").GetComponent<ScrollingTreesNSnow>();
        // This replaces the whole local scale, so x and z become 1 and only the height varies, by
        // 0.9 to 1.1.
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
                // Without this decrement noTree would stay at 88 and no new trees would spawn.
                spawner.noTree -= 1;
            }
            else
            {
                // Translate moves in local space; trees are spawned unrotated, so this is world
                // -Z.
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

    /// <summary>
    /// On its first overlap with another Tree-tagged object, the tree shifts 2 units back in z.
    /// isMoved limits this to one shift per tree, so repeated overlaps cannot keep moving it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Tree"))
        {
            {
                if (!isMoved)
                {
                    thispos = this.transform.position;
                    thispos.z -= 2;
                    this.transform.position = thispos;
                    isMoved = true;
                }
                
            }
        }
    }
}
