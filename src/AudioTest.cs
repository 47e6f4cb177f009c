/*
 * Plays one of five assigned audio sources when its key is pressed (C jump, V duck, B shoved, N
 * hitWall, M land). Each key is polled every frame with GetKeyDown, so holding a key plays its
 * sound only once.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    public AudioSource jump;
    public AudioSource duck;
    public AudioSource shoved;
    public AudioSource hitWall;
    public AudioSource land;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each check is independent, so several keys pressed in the same frame each start their
        // own source.
        if (Input.GetKeyDown(KeyCode.C))
        {
            jump.Play();
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            duck.Play();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            shoved.Play();
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            hitWall.Play();
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            land.Play();
        }
    }
}
