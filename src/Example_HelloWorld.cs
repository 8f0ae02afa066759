/*
 * Shows the current score on a DotMatrix display, reading ScoreUpdater.score from the "ScoreCheck"
 * object each frame.
 */
using UnityEngine;
using Leguar.DotMatrix;

public class Example_HelloWorld : MonoBehaviour {

		/// <summary>
		/// DotMatrix game object reference where dots are displayed.
		/// </summary>
		public DotMatrix dotMatrix;

	private float playerScore;
	private string scoreText;

	private Controller controller;

		private void Start () {

			controller=dotMatrix.GetController();
		controller.DefaultSpeedDotsPerSecond = 20f;
	}

		private void Update () {

		playerScore = GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().score;
		playerScore = Mathf.RoundToInt(playerScore);

		scoreText = "Score: \n" + playerScore.ToString();
		// A new TextCommand is queued on every frame with the rounded score.
		controller.AddCommand(new TextCommand(scoreText));

	}
}
