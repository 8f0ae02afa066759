using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Radial fill showing time left out of 10 seconds. Burst wins when burst and heavy are both set.
/// </summary>
public class BurstTimer : MonoBehaviour {

	private Image fillImg;
	private float time;
	private float timeAmt = 10f;

	public Text timeText;

	// Use this for initialization
	void Start () {

		fillImg = GetComponent<Image>();
		time = 10f;
		fillImg.fillAmount = 0f;
		timeText.text = string.Empty;

	}
	
	// Update is called once per frame
	void Update () {

		// Count down from 10 while burst = true
		if (GameObject.FindWithTag ("ScoreCheck").GetComponent<ScoreUpdater> ().burst) {

			time -= Time.deltaTime;
			// Example: 2.5 s into a burst, the fill is 7.5 / 10 = 0.75.
			fillImg.fillAmount = time / timeAmt;
			timeText.text = "BURST!!!";

		} 
		// Count down from 10 while heavy = true
		else if (GameObject.FindWithTag ("ScoreCheck").GetComponent<ScoreUpdater> ().depression) {

			time -= Time.deltaTime;
			fillImg.fillAmount = time / timeAmt;
			timeText.text = "HEAVY!!!";
		}

		// When no Burst or Depression
		if (!GameObject.FindWithTag ("ScoreCheck").GetComponent<ScoreUpdater> ().burst && !GameObject.FindWithTag ("ScoreCheck").GetComponent<ScoreUpdater> ().depression) {

			// The reset happens only when both are off. Going straight from burst to heavy keeps
			// the same countdown.
			time = 10f;
			fillImg.fillAmount = 0f;
			timeText.text = string.Empty;
		}
	}
}
