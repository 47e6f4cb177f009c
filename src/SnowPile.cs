using UnityEngine;

/// <summary>
/// A pile that hands out its snowballs one at a time and is gone when it has none left.
/// </summary>
public class SnowPile : MonoBehaviour
{
    public int snowBalls;

    public void TakeSnowBall()
    {
        snowBalls--;
        if (snowBalls <= 0)
        {
            Destroy(gameObject);
        }
    }
}
