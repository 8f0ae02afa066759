/*
 * Spins the object about its y axis by 5 degrees per frame while the player is dancing, in a
 * direction picked at random at start.
 */
using UnityEngine;

public class FruitDance : MonoBehaviour {
    private GameObject player;
    private float rY;
    private int direction;
    private float rate = 5f;

    void Start() {
        player = GameObject.FindWithTag("Player");
        // The integer Range excludes its upper bound, so the result is 1 or 2.
        direction = Random.Range(1, 3);
    }

    // Update is called once per frame
    void Update() {
        if (player != null && player.GetComponent<PlayerCollision>().dance) {
            if (direction == 1)
                rY -= rate;
            if (direction == 2)
                rY += rate;

            transform.eulerAngles = new Vector3(0f, rY, 0f);
        }
    }
}
