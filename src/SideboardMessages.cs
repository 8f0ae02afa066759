/*
 * Drives a dot-matrix sideboard from the tagged Player's state. Start caches the display's
 * controller, the MessageTracker on the same object and the player, and Update relies on all
 * three. Each frame, while the player's PlayerCollision reports dancing, the queue is replaced
 * once by a "DANCE!" cue. Otherwise, whenever the controller has run out of commands,
 * WhatShouldIsay rolls one of forty slogans, raises the tracker flag for that roll and queues the
 * slogan's lines with pauses. The textChanged latch is the only state carried between the dance
 * path and the slogan path.
 */
using UnityEngine;
using Leguar.DotMatrix;

public class SideboardMessages : MonoBehaviour
{

	/// <summary>
	/// Must be assigned in the Inspector, since Start reads the controller from it and every text
	/// and pause command goes through that controller.
	/// </summary>
	public DotMatrix dotMatrix;

	/// <summary>
	/// Command queue of the display. Update polls its IsIdle to decide when a new slogan may be
	/// queued.
	/// </summary>
	private Controller controller;

	private float playerScore;

	private string message;

	/// <summary>
	/// True only while WhatShouldIsay is queuing commands, and set back to false before it returns.
	/// </summary>
	private bool sayingStuff = false;

	/// <summary>
	/// Looked up once in Start, so a Player spawned later is not picked up, and while this is null
	/// Update does nothing.
	/// </summary>
	private GameObject player;

	/// <summary>
	/// Last string handed to a TextCommand. Reassigning it between AddCommand calls does not change
	/// lines already queued, because only the string value at that moment is passed.
	/// </summary>
	private string text;

	/// <summary>
	/// Latch for the dance cue: true once "DANCE!" has been queued for the current dance, and
	/// cleared on the first frame without dancing so the next dance queues it again.
	/// </summary>
	private bool textChanged;

	/// <summary>
	/// Per-slogan flags on the same GameObject. WhatShouldIsay sets one of them on each roll and
	/// never clears any.
	/// </summary>
	private MessageTracker tracker;

    // Use this for initialization
    void Start()
    {

		// If dotMatrix is unassigned this throws a NullReferenceException, and the remaining lines
		// of Start do not run.
		controller = dotMatrix.GetController();

		// Gives null if no MessageTracker sits on this GameObject, and the first slogan roll would
		// then fail when it writes a flag.
		tracker = GetComponent<MessageTracker>();

		// Default scroll speed for queued commands, in dots per second.
		controller.DefaultSpeedDotsPerSecond = 20f;

		// Only one active object with the tag is returned, and the search is not repeated later.
		player = GameObject.FindWithTag("Player");

    }

    // Update is called once per frame
    void Update()
    {

		if (player != null)
		{

			// The "DANCE!" cue is added once when dancing starts, in place of whatever the board
			// still had queued.
			if (player.GetComponent<PlayerCollision>().dance)
			{

				// Without this latch the queue would be cleared and refilled on every dancing
				// frame, restarting the cue each time.
				if (!textChanged)
				{

					textChanged = true;

					text = "DANCE!";

					// Drops any slogan lines and pauses still waiting, so the cue appears at once
					// instead of after them.
					controller.ClearCommands();

					controller.AddCommand(new TextCommand(text));

				}

			}
			else
			{

				// When dancing stops, the DANCE! command may still be running. IsIdle stays false
				// until it finishes, so no slogan interrupts it.
				textChanged = false;

				// Outside dancing, a new slogan is rolled once the board has said the last one.
				if (controller.IsIdle)
				{

					// Called at most once per frame and only when the queue is empty, so slogans
					// never pile up behind one another.
					WhatShouldIsay();

				}

			}

		}

    }

	/// <summary>
	/// Queues one randomly chosen slogan. Each branch sets its tracker flag first, then adds the
	/// slogan's lines as TextCommands, with a 1.5 second pause between lines and a 5 second pause
	/// after the last. The trailing pause is part of the queue, so it holds off the next roll in
	/// Update. For example, a roll of 10 queues "WATCH OUT", 1.5 s, "FOR SHARKS", 5 s.
	/// </summary>
	void WhatShouldIsay()
	{

		sayingStuff = true;

		text = string.Empty;

		// The integer overload of Random.Range excludes the upper bound, so the result is 1 to 40
		// inclusive. Every value matches exactly one case below, which means each roll queues
		// exactly one slogan.
		int saying = Random.Range(1, 41);

		if (saying == 1)
		{

			// Flags are named after the roll value and are set every time that slogan is chosen.
			// Setting one that is already true changes nothing.
			tracker.one = true;

			text = "KEEP GOING";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 2)
		{

			tracker.two = true;

			text = "FRUIT YUM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 3)
		{

			tracker.three = true;

			text = "BOMBS BAD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 4)
		{

			tracker.four = true;

			text = "I HOPE";

			controller.AddCommand(new TextCommand(text));

			// The short 1.5 second gap separates the lines of a multi-line slogan. The 5 second
			// pause is used only after the final line.
			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOU LIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 5)
		{

			tracker.five = true;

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

			tracker.six = true;

			text = "YOU COULD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "DO BETTER";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 7)
		{

			tracker.seven = true;

			text = "GOTTA FAST";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 8)
		{

			tracker.eight = true;

			text = "MUST EARN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "FREEDOM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 9)
		{

			tracker.nine = true;

			text = "TRUST US";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 10)
		{

			tracker.ten = true;

			text = "WATCH OUT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "FOR SHARKS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 11)
		{

			tracker.eleven = true;

			text = "HOW FAR";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "CAN YOU GO";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 12)
		{

			tracker.twelve = true;

			text = "DANCE FOOL";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 13)
		{

			tracker.thirteen = true;

			text = "BOOOOOO";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 14)
		{

			tracker.fourteen = true;

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "A ROBOT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "WHO FEELS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			// Fourth and last line of this slogan. Its three 1.5 second gaps plus the closing 5
			// give 9.5 seconds of pauses before the board can go idle, on top of the scrolling
			// time.
			text = "NOTHING";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 15)
		{

			tracker.fifteen = true;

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

			tracker.sixteen = true;

			text = "DATA GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 17)
		{

			tracker.seventeen = true;

			text = "SAME COLOR";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "IS GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 18)
		{

			tracker.eighteen = true;

			// Rolls 14, 18, 30 and 34 all open with "YOU ARE", so only the tracker flag, not the
			// text, tells them apart.
			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "UNIQUE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			// The only slogan built from live data. AllAchievements.control must exist when this
			// roll comes up, and a livesLived of 12 shows as "#12". The number is read when the
			// roll is queued, not when the line scrolls.
			text = "#" + AllAchievements.control.livesLived.ToString();

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 19)
		{

			tracker.nineteen = true;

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

			tracker.twenty = true;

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

			tracker.twentyone = true;

			text = "MORE ENERGY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 22)
		{

			tracker.twentytwo = true;

			text = "LIFE GOOD";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 23)
		{

			tracker.twentythree = true;

			text = "WORK IT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 24)
		{

			tracker.twentyfour = true;

			text = "WE GIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "YOU RUN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 25)
		{

			tracker.twentyfive = true;

			text = "CANT HIDE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 26)
		{

			tracker.twentysix = true;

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

			tracker.twentyseven = true;

			text = "OUCHIES";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 28)
		{

			tracker.twentyeight = true;

			text = "BZZZZZRT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 29)
		{

			tracker.twentynine = true;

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

			tracker.thirty = true;

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "SPECIAL";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 31)
		{

			tracker.thirtyone = true;

			text = "CARBS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 32)
		{

			tracker.thirtytwo = true;

			text = "HI MOM";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 33)
		{

			tracker.thirtythree = true;

			text = "RUN";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 34)
		{

			tracker.thirtyfour = true;

			text = "YOU ARE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "DOING OK";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 35)
		{

			tracker.thirtyfive = true;

			text = "YAAAAAY";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 36)
		{

			tracker.thirtysix = true;

			text = "EAT IT";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 37)
		{

			tracker.thirtyseven = true;

			text = "REMEMBER";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "TO LIVE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 38)
		{

			tracker.thirtyeight = true;

			text = "THERE IS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "NO END";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 39)
		{

			tracker.thirtynine = true;

			text = "NO JUICE";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(5f));

		}

		if (saying == 40)
		{

			tracker.fourty = true;

			text = "SHARKS";

			controller.AddCommand(new TextCommand(text));

			controller.AddCommand(new PauseCommand(1.5f));

			text = "CAN DANCE";

			controller.AddCommand(new TextCommand(text));

			// Like every branch, this ends on a 5 second pause, so the queue always finishes with
			// a pause rather than with text.
			controller.AddCommand(new PauseCommand(5f));

		}

		// Reset only after every branch has been tested, so the flag covers the whole queuing
		// step.
		sayingStuff = false;

	}

}
