/*
 * Each frame, places this object at a fixed offset in the player's local space and turns it with
 * the player.
 */
using UnityEngine;

public class ArrowIndicator : MonoBehaviour {
    public GameObject player;
    private Vector3 posOffset = new Vector3(0, -0.25f, 0.5f);
    private Quaternion rotOffset = Quaternion.Euler(90, 0, 90);
    void Update () {
        // TransformDirection rotates the offset with the player, so it stays below and ahead of
        // the player's facing.
        this.transform.position = player.transform.position + player.transform.TransformDirection(posOffset);
        this.transform.rotation = player.transform.rotation * rotOffset;
    }
}
