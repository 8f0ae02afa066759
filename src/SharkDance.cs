/*
 * On every frame the player is dancing, poses the shark at y 8.8 with a fixed rotation, and
 * unlocks SHARK CHARMER the first time. Once the dance ends it puts the shark back at y 6.37 with
 * its usual rotation. justDanced makes the restore happen once rather than on every frame without
 * a dance.
 */
using UnityEngine;

public class SharkDance : MonoBehaviour {

    public bool justDanced;

	void Start ()
    {
	}
	
	void Update ()
    {
        if (GameObject.FindWithTag("Player") != null)
        {
            if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
            {
                transform.eulerAngles = new Vector3(21.4f, -11.1f, 90.0f);
                transform.position = new Vector3(transform.position.x, 8.8f, transform.position.z);
                justDanced = true;

                if (!AllAchievements.control.sharkCharmer)
                {
                    AllAchievements.control.sharkCharmer = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("SHARK CHARMER");
                }

            }
            else
            {
                if (justDanced)
                {
                    transform.eulerAngles = new Vector3(0f, -23.5f, 24.0f);
                    transform.position = new Vector3(transform.position.x, 6.37f, transform.position.z);
                    justDanced = false;
                }
            }
        }
    }
}
