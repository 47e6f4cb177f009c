/*
 * Widens the ramp along local X by x + 1, so 0 adds 1 and 1 adds 2.
 */
using UnityEngine;
public class RampScript : MonoBehaviour
{

    public void SetScale(float x)
    {
        this.transform.localScale += new Vector3(x+1, 0, 0);
    }
}
