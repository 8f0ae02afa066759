/*
 * Copies state from the tagged player and score objects into this object's Animator each frame:
 * hapToSad as ZPos, burst, depression as Heavy, and dance, each looked up again by tag.
 */
using UnityEngine;

public class AnimationSelect : MonoBehaviour {

	public Animator anim;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {
		anim.SetInteger ("ZPos", GameObject.FindWithTag("Player").GetComponent<PlayerMovement> ().hapToSad);
		anim.SetBool ("Burst", GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater> ().burst);
		anim.SetBool ("Heavy", GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater> ().depression);
		anim.SetBool ("dance", GameObject.FindWithTag("Player").GetComponent<PlayerCollision> ().dance);

	}
}
