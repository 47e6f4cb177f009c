/*
 * Moves the object along its local Y by Speed and lowers Speed by acceleration each frame while it
 * is above y 0.72. Speed turns negative there, so the object falls back, and at or below that
 * height Speed is reset to 10 so it rises again.
 */
using UnityEngine;

public class CannonBallObstacle : MonoBehaviour
{
    Vector3 movement = new Vector3(0, 1, 0);
    public float Speed = 10.0f;
    public float acceleration = 9.8f;
    ObstacleSpawner spawner;

    // Start is called before the first frame update
    void Start()
    {
        spawner = GameObject.Find("ObstacleSpawner").GetComponent<ObstacleSpawner>();
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(movement * Speed * Time.deltaTime);
        if (this.transform.position.y > 0.72f)
        {
            Speed -= acceleration * Time.deltaTime;
        }
        else
        {
            Speed = 10f;
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name.Contains("CannonBall"))
        {

            // Destroy takes effect at the end of the frame, so the spawner call below still runs
            // and spawns one cannonball in this one's place.
            Destroy(this.gameObject);
            spawner.Obstacle2(1);

        }
    }
}
