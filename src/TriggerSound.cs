using UnityEngine;

/// <summary>
/// Plays a sound effect once for each raised flag and clears the flag. With sound switched off in
/// MusicControl the flag is cleared without playing.
/// </summary>
public class TriggerSound : MonoBehaviour
{
    public bool playSound;
    public bool playSound2;
    public bool playSound3;
    public bool playSound4;
    public bool playSound5;
    public bool playSound6;

    public AudioSource sound;
    public AudioSource sound2;
    public AudioSource sound3;
    public AudioSource sound4;
    public AudioSource sound5;
    public AudioSource sound6;

    // Update is called once per frame
    void Update()
    {
        playSound = Play(playSound, sound);
        playSound2 = Play(playSound2, sound2);
        playSound3 = Play(playSound3, sound3);
        playSound4 = Play(playSound4, sound4);
        playSound5 = Play(playSound5, sound5);
        playSound6 = Play(playSound6, sound6);
    }

    private bool Play(bool raised, AudioSource source)
    {
        if (raised && MusicControl.control.soundOn)
        {
            source.Play();
        }

        return false;
    }
}
