using UnityEngine;

public class Button : MonoBehaviour {

	public GameObject button;

	// Use this for initialization
	void Start () {
		// FindWithTag only finds active objects, so the button must start active.
		button = GameObject.FindWithTag ("Button");
		button.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

		// Turn the button on when player is null because sometimes the button gets hidden if it was turned off manually
		if(GameObject.FindWithTag("Player") == null) {
			// Runs every frame once the player is gone, so the button is forced back on even if
			// something hid it.
			button.SetActive (true);
		}
	}
}
