using UnityEngine;

/// <summary>
/// Tells the Animator when the player is near on the same lane. It also rocks the bomb on X while
/// the player dances.
/// </summary>
public class BombAnim : MonoBehaviour {

	float rate = 2f;

	public Animator anim;

	bool near;

	GameObject player;

	float rX;
	float rY;
	float rZ;

	bool danceChange;

	int danceDirection;

	bool plus;
	bool minus;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();

		player = GameObject.FindWithTag ("Player");

		// The integer Random.Range excludes its upper bound, so this is 1 or 2.
		danceDirection = Random.Range (1, 3);
	}
	
	// Update is called once per frame
	void Update () {
		// Set Animation to Know if Player is Near
		anim.SetBool ("playerNear", near);

		anim.SetBool ("dead", gameObject.GetComponent<Travel>().blow);


		// Dance! 
		if (player != null) {
			
		
			// Explanation: if Bomb's X value is no more than 10 behind Player's X value and the Z values are the same
			if(transform.position.x >= player.transform.position.x - 10 && transform.position.z == player.transform.position.z) {
				
				near = true;
			} else { 

				// But if the Bomb's X value is further behind or the Z values are different
				near = false;
			}

			// Bomb dances when player is dancing
			if (player.GetComponent<PlayerCollision>().dance) {
				BombDance ();
			} else { 

				// Bomb's rotation stops when player stops dancing
				transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				danceChange = false;
				plus = false;
				minus = false;
			}
		}
	}
	
    // Rotation Bounded by 25 degrees in either direction
	void BombDance () {

		// Direction 1 tilts towards negative X rotation, direction 2 towards positive
		if (!danceChange) {
			if (danceDirection == 1) {
				// The angle changes 2 degrees per frame, so it depends on frame rate. From 0 it
				// reaches 26 after 13 frames.
				rX -= rate;
				transform.eulerAngles = new Vector3 (rX, rY, rZ);
			}

			if (danceDirection == 2) {
				rX += rate;
				transform.eulerAngles = new Vector3 (rX, rY, rZ);
			}

			// When direction = 1, X rotation goes from 0 to -25 then change the movement to back and forth
			// When direction = 2, X rotation goes from 0 to 25 then change movement to back and forth
			if (rX >= 25 || rX <= -25) {
				danceChange = true;
			}
					
		} else {

			// Once past 25 degrees, change to back and forth
			if (rX >= 25) {
				plus = false;
				minus = true;
			}

			// Once past -25 degrees, change to back and forth
			if (rX <= -25) {
				minus = false;
				plus = true;
			}

			// Go towards 25 Degrees
			if (plus) {
				rX += rate;
				transform.eulerAngles = new Vector3 (rX, rY, rZ);
			}

			// Go towards -25 Degrees
			if (minus) {
				rX -= rate;
				transform.eulerAngles = new Vector3 (rX, rY, rZ);
			}
		}
	}
}
