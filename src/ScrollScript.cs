using UnityEngine;

/// <summary>
/// Scrolls the ground texture horizontally over time to fake forward motion, and freezes it when
/// the game is over.
/// </summary>
public class ScrollScript : MonoBehaviour
{
    public float speed;
    public PlayerControllerAW player1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!player1.isOver)
        {
            // Accessing material creates a per-renderer instance.
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speed, 0);
        }
    }
}
