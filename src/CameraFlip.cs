using UnityEngine;

/// <summary>
/// Moves the camera between main, mirror, small and death views each frame. All of them share one
/// velocity, so momentum carries across a switch.
/// </summary>
public class CameraFlip : MonoBehaviour {

	// Camera Towards Screen
	public bool mainCam;
	// Opposite Towards Screen
	public bool mirrorCam;
	// Zoomed into Character for Shrink Belt
	public bool smallCam;
	// Death Cam
	public bool deathCam;
	public float deathX;
	public float deathY;
	public float deathZ;


	// Normal Camera 4 by 3
	public float x;
	public float y;

	// Death Camera Movement and Such
	bool startDrop;

	// Smoooooooth as Butter
	public Vector3 velocity;

	GameObject player;

	// Player's Z Position, see Below
	float playerZ;

	// Damp Camera Motion
	public float smoothTime = 0.1f;

	// Slower First Movement Towards Main Position
  private float mainSpeed = 1f;

	// Use this for initialization
	void Start () {

		mirrorCam = false;
		smallCam = false;
		deathCam = false;
		mainCam = true;

		player = GameObject.FindWithTag ("Player");

	}

	// Update is called once per frame
	void Update () {

		// Death Camera
		if (deathCam) {

			mainCam = false;
			smallCam = false;
			mirrorCam = false;

			// Actual Death Position
			Vector3 deathPosition = new Vector3 (deathX + 1f, deathY + 1f, deathZ);
			transform.position = Vector3.SmoothDamp (transform.position, deathPosition, ref velocity, 0.1f);
			// Straightforward
			transform.eulerAngles = new Vector3 (20, -90, 0);
		}

		// Camera Movement Logic
		if (player != null) {

			playerZ = player.transform.position.z;
		
			// Screen Flipped?

				// Mirrored, or Back to Normal
			if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().mirror) {
				mainCam = false;
				mirrorCam = true;
			} else if (!GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().mirror) {
				mirrorCam = false;
				// Left to the small check below while shrunk, so the main view does not run too.
				mainCam = !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().small;
			}

				// Main Camera Mode for 4 by 3
			if (mainCam) {
				// The main view restores the player's scale; the small view shrinks it to 0.2.
				player.transform.localScale = new Vector3(1f, 1f,1f);
				Vector3 mainPosition = new Vector3 (8.4f,9.75f, playerZ);
				transform.position = Vector3.SmoothDamp(transform.position, mainPosition, ref velocity, mainSpeed);
				transform.eulerAngles = new Vector3 (20, -90, 0);
				// mainSpeed is 1 s for only the first main-view frame; from then on the damping
				// time is 0.1 s.
				if (!startDrop) {
					mainSpeed = 0.1f;
					startDrop = true;
				}
			}
				
				// Mirror Mode for Reflection Board
			if (mirrorCam) {
				Vector3 mirrextPosition = new Vector3 (0.69f, 11f, 4.37f);
				transform.position = Vector3.SmoothDamp(transform.position, mirrextPosition, ref velocity, smoothTime);
				transform.eulerAngles = new Vector3 (0, 90, 0);
			}

				// Small, or Back to Normal
			if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().small) {
				mainCam = false;
				smallCam = true;
			} else if (!GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().small) {
				smallCam = false;
				mainCam = true;
			}

				// Small Mode for Both Lots of Blocks and Shrink Belt
			if (smallCam) {
				player.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				Vector3 smallPosition = new Vector3 (5f, 6.5f, playerZ);
				transform.position = Vector3.SmoothDamp(transform.position, smallPosition, ref velocity, 0.01f);
				transform.eulerAngles = new Vector3 (20, -90, 0);
			}
		}
	}
}
