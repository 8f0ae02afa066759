/*
 * Sets this belt's animation playback speed each frame from player and level state. The belt stops
 * while the player dances or is gone, and slows on the player's own lane while on a slow belt.
 * Otherwise it speeds up in steps with each sky change.
 */
using UnityEngine;

public class BeltSpeedo : MonoBehaviour {

	public Animator anim;

	GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		// 16.5 is the base tier, the same value the branch with change1 false uses.
		anim.speed = 16.5f;
	}

	// Update is called once per frame
	void Update () {

		// Belts Stop if Player Dances
		if (player != null) {
			if (player.GetComponent<PlayerCollision>().dance) {
				anim.speed = 0f;
			} 
		// Belts Decelerate if On Slow Belt
		else if (player.GetComponent<PlayerCollision>().laneSlow && !player.GetComponent<PlayerCollision>().dance){
					// Only the belt whose tag matches the player's lane flag slows to 3.5. Other
					// belts keep whatever speed they had, because the sky tiers below are skipped
					// while laneSlow is true.
					if(player.GetComponent<PlayerCollision>().one && gameObject.tag == "Lane1") {
						anim.speed = 3.5f;
					}

					if(player.GetComponent<PlayerCollision>().two && gameObject.tag == "Lane2") {
						anim.speed = 3.5f;
					}

					if(player.GetComponent<PlayerCollision>().three && gameObject.tag == "Lane3") {
						anim.speed = 3.5f;
					}

					if(player.GetComponent<PlayerCollision>().four && gameObject.tag == "Lane4") {
						anim.speed = 3.5f;
					}

					if(player.GetComponent<PlayerCollision>().five && gameObject.tag == "Lane5") {
						anim.speed = 3.5f;
					}
				}
			// Change Belt Speed Based On Change in Conveyor Pad Texture (Sky Box)
				else if (!GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change1) {
					
					anim.speed = 16.5f;		
				}

				   else if(GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change1 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2) {
						anim.speed = 18.5f;
				}

				  else if(GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3) {
						anim.speed = 20.5f;
				}

				  else if(GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4) {
						anim.speed = 22.5f;
				}
					
				 else if(GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4) {
						anim.speed = 24.5f;
				}
		}

		// When Level Ends
		if (player == null) {
			// Once the player object is gone, for example at the end of a level, the belt freezes.
			anim.speed = 0f;
		}
	}
}
