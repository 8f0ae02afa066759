/*
 * Does the same for the soundOn flag on MusicControl.control. Start shows the sprite that matches
 * the flag, and ToggleSound swaps the sprite and writes the new value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    public Image soundIcon;
    public Sprite soundOn;
    public Sprite soundOff;

	// Use this for initialization
	void Start ()
    {
        if (MusicControl.control.soundOn)
        {
            soundIcon.sprite = soundOn;
        }
        else if (!MusicControl.control.soundOn)
        {
            soundIcon.sprite = soundOff;
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void ToggleSound()
    {
        // The state is read from the shown sprite. A sprite matching neither soundOn nor soundOff
        // leaves the icon and the flag as they are.
        if (soundIcon.sprite == soundOn)
        {
            soundIcon.sprite = soundOff;
            MusicControl.control.soundOn = false;
        }
        else if (soundIcon.sprite == soundOff)
        {
            soundIcon.sprite = soundOn;
            MusicControl.control.soundOn = true;
        }
    }
}
