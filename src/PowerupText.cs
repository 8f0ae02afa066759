/*
 * Shows a label for the player's current power-up, grows it each frame and fades it out. It resets
 * the label when the power-up ends or the player is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupText : MonoBehaviour
{
    public GameObject textObject;
    public Text text;

    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");

        textObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Once destroyed, the player cached in Start compares equal to null through Unity's
        // overloaded equality.
        if (player != null)
        {
            // Later checks overwrite earlier ones, so if several flags are on the last one wins.
            // Nothing new is shown while dancing.
            if (player.GetComponent<PlayerCollision>().laneSlow == true && player.GetComponent<PlayerCollision>().dance == false)
            {
                textObject.SetActive(true);
                text.text = "SLOW";
            }

            if (player.GetComponent<PlayerCollision>().laneSpeed == true && player.GetComponent<PlayerCollision>().dance == false)
            {
                textObject.SetActive(true);
                text.text = "++ ITEMS";
            }

            if (player.GetComponent<PlayerCollision>().mirror == true && player.GetComponent<PlayerCollision>().dance == false)
            {
                textObject.SetActive(true);
                text.text = "MIRROR MODE";
            }

            if (player.GetComponent<PlayerCollision>().small == true && player.GetComponent<PlayerCollision>().dance == false)
            {
                textObject.SetActive(true);
                text.text = "SHRINK";
            }

            // The text grows 3 points a frame from 100 and passes 150 after 17 frames. From then
            // on, the 0.25 s fade to transparent is requested every frame.
            if(text.fontSize < 500)
            {
                text.fontSize += 3;
            }

            if(text.fontSize > 150)
            {
                text.CrossFadeAlpha(0f, .25f, false);
            }

            if (player.GetComponent<PlayerCollision>().powerUp == false)
            {
                // Back to 100 and fully shown, so the next power-up grows from the same size and
                // can be read.
                text.fontSize = 100;
                text.CrossFadeAlpha(1f, 0f, false);
                textObject.SetActive(false);
            }
        }

        else
        {
            text.fontSize = 100;
            textObject.SetActive(false);
        }
    }
}
