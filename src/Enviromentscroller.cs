using UnityEngine;

/// <summary>
/// Scatters randomly rotated snow piles across the far end of the track.
/// </summary>
public class Enviromentscroller : MonoBehaviour
{
    float yPos = 0.3f;
    float xRange = 17.5f;
    float zPos = 82.0f;
    
    public GameObject snowPile;
    GameObject snowPileInstance;

    float time;

    // Start is called before the first frame update
    void Start()
    {
        // The time of the last spawn; a snow pile comes every 2 seconds after it.
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - time >= 2)
        {
            time = Time.time;
            spawnEnviroment();
        }
    }
    public void spawnEnviroment()
    {

        // The x position is spread over the full track width of ±17.5, and z sits at the spawn
        // distance of 82.
        Vector3 currentPos = new Vector3(Random.Range(-xRange, xRange), yPos, zPos);

        snowPileInstance = Instantiate(snowPile, currentPos, Quaternion.Euler(0, Random.Range(0,360), 0));
    }
}
