/*
 * Keeps a music icon in step with the shared musicOn flag on MusicControl.control. Start draws the
 * icon from the flag, and ToggleMusic flips both the icon and the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour
{
    public Image musicIcon;
    public Sprite musicOn;
    public Sprite musicOff;

	// Use this for initialization
	void Start ()
    {
        if (MusicControl.control.musicOn)
        {
            musicIcon.sprite = musicOn;
        }
        else if (!MusicControl.control.musicOn)
        {
            musicIcon.sprite = musicOff;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ToggleMusic()
    {
        // The shown sprite, not the flag, decides the new state. If the icon shows neither sprite,
        // nothing changes.
        if (musicIcon.sprite == musicOn)
        {
            musicIcon.sprite = musicOff;
            MusicControl.control.musicOn = false;
        }
        else if (musicIcon.sprite == musicOff)
        {
            musicIcon.sprite = musicOn;
            MusicControl.control.musicOn = true;
        }
    }
}
