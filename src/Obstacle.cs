/*
 * Moves a spawned obstacle toward negative Z at Speed until it passes z -21, where it is
 * destroyed. All movement stops once Player 1 reports the game is over.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    Vector3 movement = new Vector3(0, 0, 1);
    public float Speed = 10.0f;
    Rigidbody thetree;
    ObstacleSpawner spawner;
    PlayerControllerAW player1;

    // Start is called before the first frame update
    void Start()
    {
        // Find returns null if no object has that name, and the following GetComponent call would
        // then throw.
        spawner = GameObject.Find("ObstacleSpawner").GetComponent<ObstacleSpawner>();
        player1 = GameObject.Find("Player 1").GetComponent<PlayerControllerAW>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (!player1.isOver)
        {
            if (this.transform.position.z <= -21)
            {
                Destroy(this.gameObject);
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the distance
                // per step stays constant.
                this.transform.Translate(-movement * Speed * Time.deltaTime);
            }
        }
    }

    public void SetSpeed(float newspeed)
    {
        Speed = newspeed;
    }
}
