using UnityEngine;
using Leguar.DotMatrix;

/// <summary>
/// Drives a dot-matrix scoreboard: a "DANCE!" cue while the player's PlayerCollision reports
/// dancing, otherwise randomly picked slogans.
/// </summary>
public class SideboardMessages : MonoBehaviour
{

	public DotMatrix dotMatrix;

	private Controller controller;

	private float playerScore;

	private string message;

	private bool sayingStuff = false;

	private GameObject player;

	private string text;

	private bool textChanged;

    // Use this for initialization
    void Start()
    {

		// The controller is fetched once here, and every command below is added to it. Update
		// assumes Start has already run.
		controller = dotMatrix.GetController();

		// This is the default scroll speed for text commands that don't set their own speed.
		controller.DefaultSpeedDotsPerSecond = 20f;

		// The player is looked up only once. If no object is tagged "Player" when Start runs,
		// Update never sends anything to the board.
		player = GameObject.FindWithTag("Player");

    }

    // Update is called once per frame
    void Update()
    {

		// This null check also covers a player object that Unity has destroyed, which then
		// compares equal to null. Once that happens the board gets no new commands.
		if (player != null)
		{

			// This runs every frame. While dance stays true, a new "DANCE!" text command is added
			// on every frame, not just once.
			if (player.GetComponent<PlayerCollision>().dance)
			{

				text = "DANCE!";

				controller.AddCommand(new TextCommand(text));

			}
			else
			{

				// Outside dancing, a slogan roll happens on every frame, so a slogan is queued on
				// any frame where the roll lands on one of the cases.
				WhatShouldIsay();

			}

		}

    }

	/// <summary>
	/// Picks one of 40 slogans and queues its lines as text commands. Multi-line slogans put a 1.5
	/// s pause between lines and a 5 s pause after the last one. Each case only appends commands,
	/// so slogans picked on later frames play after the ones already queued.
	/// </summary>
	void WhatShouldIsay()
	{

		sayingStuff = true;

		text = string.Empty;

		// The integer overload of Random.Range excludes the upper bound, so the result is 1 to 40
		// inclusive. Every value matches exactly one case below, which means each frame's roll
		// queues exactly one slogan.
		int saying = Random.Range(1, 41);

		if (saying == 1)
		{

			text = "KEEP GOING";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 2)
		{

			text = "FRUIT YUM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 3)
		{

			text = "BOMBS BAD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 4)
		{

			text = "I HOPE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOU LIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 5)
		{

			text = "SWEAT IS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "THE TEARS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "OF PAIN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 6)
		{

			text = "YOU COULD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "DO BETTER";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 7)
		{

			text = "GOTTA FAST";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 8)
		{

			text = "MUST EARN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "FREEDOM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 9)
		{

			text = "TRUST US";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 10)
		{

			text = "WATCH OUT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "FOR SHARKS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 11)
		{

			text = "HOW FAR";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "CAN YOU GO";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 12)
		{

			text = "DANCE FOOL";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 13)
		{

			text = "BOOOOOO";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 14)
		{

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "A ROBOT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "WHO FEELS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "NOTHING";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 15)
		{

			text = "THIS HAS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "A PURPOSE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "WOULD WE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "LIE TO YOU";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 16)
		{

			text = "DATA GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 17)
		{

			text = "SAME COLOR";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "IS GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 18)
		{

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "UNIQUE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			// The number shown is read from the shared AllAchievements instance when this slogan
			// is queued. A later change to livesLived does not alter it, so it reads like "#12".
			text = "#" + AllAchievements.control.livesLived.ToString();

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 19)
		{

			text = "WE THOUGHT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOU WOULD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "BE SMART";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 20)
		{

			text = "WE SHOULD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "MAKE THIS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "HARDER";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 21)
		{

			text = "MORE ENERGY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 22)
		{

			text = "LIFE GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 23)
		{

			text = "WORK IT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 24)
		{

			text = "WE GIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOU RUN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 25)
		{

			text = "CANT HIDE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 26)
		{

			text = "DONT WORRY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "ABOUT WHY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOURE HERE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 27)
		{

			text = "OUCHIES";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 28)
		{

			text = "BZZZZZRT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 29)
		{

			text = "DONT GO";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "TOWARDS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "THE LIGHT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 30)
		{

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "SPECIAL";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 31)
		{

			text = "CARBS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 32)
		{

			text = "HI MOM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 33)
		{

			text = "RUN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 34)
		{

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "DOING OK";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 35)
		{

			text = "YAAAAAY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 36)
		{

			text = "EAT IT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 37)
		{

			text = "REMEMBER";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "TO LIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 38)
		{

			text = "THERE IS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "NO END";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 39)
		{

			text = "NO JUICE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 40)
		{

			text = "SHARKS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "CAN DANCE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		sayingStuff = false;

	}

}
