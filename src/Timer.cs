/*
 * While the player's PlayerCollision reports powerUp, shows a clock icon for each power-up state
 * flag that is set, and hides every clock once powerUp is off. Start empties the text and takes
 * tag references to all clocks before hiding them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    private Image fillImg;
    private float timeAmt = 10f;
    private float time;
    public Text timeText;
    private GameObject clock1, clock2, clock3, clock4, clock5, clockMirror, clockSmall, clockDance;
    private GameObject player;

    // Use this for initialization
    void Start ()
    {
        timeText.text = string.Empty;
        // References are taken before SetActive(false), because GameObject.FindWithTag only finds
        // active objects and could not find these clocks again later.
        clock1 = GameObject.FindWithTag("Clock1");
        clock2 = GameObject.FindWithTag("Clock2");
        clock3 = GameObject.FindWithTag("Clock3");
        clock4 = GameObject.FindWithTag("Clock4");
        clock5 = GameObject.FindWithTag("Clock5");
        clockMirror = GameObject.FindWithTag("ClockMirror");
        clockSmall = GameObject.FindWithTag("ClockSmall");
        clockDance = GameObject.FindWithTag("ClockDance");
        player = GameObject.FindWithTag("Player");

        clock1.SetActive(false);
        clock2.SetActive(false);
        clock3.SetActive(false);
        clock4.SetActive(false);
        clock5.SetActive(false);
        clockMirror.SetActive(false);
        clockSmall.SetActive(false);
        clockDance.SetActive(false);
    }

    void Update()
    {
        if (player != null)
        {
            // This branch only switches clocks on, so a shown clock stays visible until powerUp
            // clears.
            if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().powerUp && player != null)
            {

                if (player.GetComponent<PlayerCollision>().one)
                {
                    clock1.SetActive(true);
                }

                if (player.GetComponent<PlayerCollision>().two)
                {
                    clock2.SetActive(true);
                }

                if (player.GetComponent<PlayerCollision>().three)
                {
                    clock3.SetActive(true);
                }

                if (player.GetComponent<PlayerCollision>().four)
                {
                    clock4.SetActive(true);
                }

                if (player.GetComponent<PlayerCollision>().five)
                {
                    clock5.SetActive(true);
                }

                if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().mirror)
                {
                    clockMirror.SetActive(true);
                }

                if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().small)
                {
                    clockSmall.SetActive(true);
                }

                if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                {
                    clockDance.SetActive(true);
                }
            }
            else
            {
                // Leaving powerUp hides every clock at once.
                clock1.SetActive(false);
                clock2.SetActive(false);
                clock3.SetActive(false);
                clock4.SetActive(false);
                clock5.SetActive(false);
                clockMirror.SetActive(false);
                clockSmall.SetActive(false);
                clockDance.SetActive(false);
            }

        }
    }
}
