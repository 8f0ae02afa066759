/*
 * Gives the shark MaterialManager's shared shark material and records in
 * MaterialManager.sharkTexture a number 1 to 5 taken from the object's name. Every shark writes
 * the same field, so it ends up holding the number of whichever shark's Start ran last.
 */
using UnityEngine;

public class SharkColor : MonoBehaviour {

    Material shark;
    Renderer rend;

	void Start ()
    {
        shark = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().shark;
        rend = GetComponent<Renderer>();
        rend.sharedMaterial = shark;
        if (gameObject.name == "Shark 1")
        {
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 1;
        }
        if (gameObject.name == "Shark 2")
        {
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 2;
        }
        if (gameObject.name == "Shark 3")
        {
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 3;
        }
        if (gameObject.name == "Shark 4")
        {
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 4;
        }
        if (gameObject.name == "Shark 5")
        {
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 5;
        }
    }
    void Update ()
    {
	}
}
