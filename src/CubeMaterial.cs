/*
 * Takes the main and secondary materials from the "MaterialManager" object at start, then tags
 * every active object named "Dark" as "Dark" and gives each one the secondary material and a
 * 2×2×0.5 scale.
 */
using UnityEngine;

public class CubeMaterial : MonoBehaviour {
    public Material main; public Material secondary;
    private Renderer rend;
    private GameObject player;
    private GameObject[] darks;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindWithTag("Player");

        main = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().main;
        secondary = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().secondary;
        rend = this.gameObject.GetComponent<Renderer>();

        // Tagging comes first because FindGameObjectsWithTag below finds objects only by tag; this
        // search covers only active objects.
        foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
            if (obj.name == "Dark") obj.tag = "Dark";
        }
        darks = GameObject.FindGameObjectsWithTag("Dark");

        foreach (GameObject dark in darks) {
            // Setting sharedMaterial assigns the material itself rather than a per-renderer copy.
            dark.GetComponent<Renderer>().sharedMaterial = secondary;
            dark.transform.localScale = new Vector3(2f, 2f, 0.5f);
        }

    }

    // Update is called once per frame
    void Update() {

    }
}
