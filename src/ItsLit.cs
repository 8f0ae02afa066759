/*
 * Lights up the "Burst Text" or "Heavy Text" object while its ScoreUpdater flag (burst or
 * depression) is set: it switches to the MaterialManager's main material and shows the first
 * child. Otherwise it shows the deactivated material and hides that child.
 */
using UnityEngine;

public class ItsLit : MonoBehaviour {
    private Renderer rend;
    private GameObject materialManager;
    private GameObject confetti;

    // Start is called before the first frame update
    void Start() {
        rend = GetComponent<Renderer>();
        materialManager = GameObject.FindWithTag("MaterialManager");
        // GetChild(0) throws if the object has no children, so each object using this needs at
        // least one child.
        confetti = transform.GetChild(0).gameObject;
        confetti.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        if (this.gameObject.name == "Burst Text") {
            // This runs every frame, so the material and confetti follow the flag both on and off.
            if (GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().burst) {
                rend.sharedMaterial = materialManager.GetComponent<MaterialManager>().main;
                confetti.SetActive(true);
            }

            else {
                rend.sharedMaterial = materialManager.GetComponent<MaterialManager>().deactivated;
                confetti.SetActive(false);
            }
        }

        if (this.gameObject.name == "Heavy Text") {
            if (GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().depression) {
                rend.sharedMaterial = materialManager.GetComponent<MaterialManager>().main;
                confetti.SetActive(true);
            }

            else {
                rend.sharedMaterial = materialManager.GetComponent<MaterialManager>().deactivated;
                confetti.SetActive(false);
            }
        }
    }
}
