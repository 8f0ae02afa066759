/*
 * While player is null and drop is cleared, lowers the object from height 11 onto playerPosition
 * by 0.2 per frame, then stops.
 */
using UnityEngine;

public class TombDrop : MonoBehaviour
{
    public Vector3 playerPosition;
    private GameObject player;
    private float y = 11f;
    public bool drop = true;

    void Start ()
    {
    }

    void Update () {
		if (player == null && !drop)
        {
            transform.position = new Vector3(playerPosition.x, y, playerPosition.z);
            // From 11 down to a target at y 1, this takes about 50 frames.
            y -= 0.2f;
            if (y <= playerPosition.y)
            {
                drop = true;
            }
       }
	}
}
