/*
 * Plays one of four music tracks across scene loads through one surviving instance. Other code
 * sets playMain, playBurst, playHeavy or playFunk, and the next Update stops the clashing tracks,
 * starts the requested one and clears the flag. It also lowers burst and heavy while funk plays,
 * starts the main track once after the player is gone and all tracks are silent, and applies
 * musicOn to all four sources every frame.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    public static MusicControl control;

    public bool playMain;
    public bool playBurst;
    public bool playHeavy;
    public bool playFunk;

    public bool musicOn = true;
    public bool soundOn = true;

    public AudioSource mainMusic;
    public AudioSource burst;
    public AudioSource heavy;
    public AudioSource funk;

    public bool endGame = false;

    void Awake()
    {
        // The first instance survives scene loads and becomes control. Any later copy destroys
        // itself, so each scene can carry one.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);

            control = this;

            if (!mainMusic.isPlaying)
            {
                playMain = true;
            }
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        playMain = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Main stops the other three, while each other track stops only main, so burst, heavy and
        // funk can overlap.
        if (playMain)
        {
            burst.Stop();
            heavy.Stop();
            funk.Stop();

            PlayMain();

            playMain = false;
        }

        if(playBurst)
        {
            mainMusic.Stop();

            PlayBurst();

            playBurst = false;
        }

        if (playHeavy)
        {
            mainMusic.Stop();

            PlayHeavy();

            playHeavy = false;
        }

        if (playFunk)
        {
            // Funk lowers burst and heavy to 0.4. They return to 1 on any frame the player exists
            // with funkin false.
            burst.volume = 0.4f;
            heavy.volume = 0.4f;
            mainMusic.Stop();

            PlayFunk();

            playFunk = false;
        }

        if (GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().funkin == false)
        {
            burst.volume = 1f;
            heavy.volume = 1f;
        }

        // endGame makes this fallback fire once, only when no player exists and all four sources
        // are silent.
        if (GameObject.FindWithTag("Player") == null && endGame == false && burst.isPlaying == false && heavy.isPlaying == false && funk.isPlaying == false && mainMusic.isPlaying == false)
        {
            PlayMain();

            endGame = true;
        }

        // Mute is set again every frame from musicOn, so a toggle also covers tracks started
        // later.
        if(musicOn == true)
        {
            mainMusic.mute = false;
            burst.mute = false;
            heavy.mute = false;
            funk.mute = false;
        }

        if (musicOn == false)
        {
            mainMusic.mute = true;
            burst.mute = true;
            heavy.mute = true;
            funk.mute = true;
        }
    }

    public void PlayMain()
    {
        mainMusic.Play();
    }

    public void PlayBurst()
    {
        burst.Play();
    }

    public void PlayHeavy()
    {
        heavy.Play();
    }

    public void PlayFunk()
    {
        funk.Play();
    }
}
