using UnityEngine;

/// <summary>
/// Keeps this object in Lane 1's starting material.
/// </summary>
public class LaneColor : MonoBehaviour {
    private GameObject lane1;
    private Material lane1Material;

    // Start is called before the first frame update
    void Start() {
        lane1 = GameObject.FindWithTag("Lane1");
        // The material is captured at Start, so later changes to Lane 1's material are not picked
        // up.
        lane1Material = lane1.GetComponent<Renderer>().sharedMaterial;
    }

    // Update is called once per frame
    void Update() {
        // While the player dances the material is left alone, and once the player is gone it stays
        // as it was.
        if (GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
            this.gameObject.GetComponent<Renderer>().sharedMaterial = lane1Material;
        }
    }
}
