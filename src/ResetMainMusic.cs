using UnityEngine;

public class ResetMainMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Restarts main music on scene load unless the persistent MusicControl is already playing
        // it.
        if (MusicControl.control.mainMusic.isPlaying == false)
        {
            MusicControl.control.playMain = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
