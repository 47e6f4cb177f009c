using UnityEngine;

/// <summary>
/// Lets a caller stop the background track.
/// </summary>
public class BackgorundMusic : MonoBehaviour
{
    public AudioSource bm;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void StopMusic()
    {
        bm.Stop();
    }
}
