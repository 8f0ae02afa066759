using UnityEngine;

/// <summary>
/// On start, destroys every object named Bright.
/// </summary>
public class HideMessagebox : MonoBehaviour {
    private Material matCheck;
    private GameObject cube;
    private GameObject column;
    private GameObject darkDot;
    private int i;

    // Start is called before the first frame update
    void Start() {
        foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
            if (obj.name == "Bright") Destroy(obj);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
