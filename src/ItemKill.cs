using UnityEngine;

/// <summary>
/// Drops an item once it has moved past the lanes and removes it when it is behind the player.
/// </summary>
public class ItemKill : MonoBehaviour {
    private GameObject player;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindWithTag("Player");
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {
        if (player != null) {
            // From x 5.6 on, gravity is turned on so the item falls.
            if (transform.position.x >= 5.6f) {
                rb.useGravity = true;
            }
            // Items more than 3 units past the player on x are destroyed. Nothing here runs once
            // the player is gone.
            if (transform.position.x > player.transform.position.x + 3f) {
                Destroy(this.gameObject);
            }
        }
    }
}
