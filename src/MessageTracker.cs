/*
 * Unlocks the AVID READER achievement once all forty public flags are true, set from elsewhere,
 * checking every frame.
 */
using UnityEngine;

public class MessageTracker : MonoBehaviour
{
    public bool one;
    public bool two;
    public bool three;
    public bool four;
    public bool five;
    public bool six;
    public bool seven;
    public bool eight;
    public bool nine;
    public bool ten;
    public bool eleven;
    public bool twelve;
    public bool thirteen;
    public bool fourteen;
    public bool fifteen;
    public bool sixteen;
    public bool seventeen;
    public bool eighteen;
    public bool nineteen;
    public bool twenty;
    public bool twentyone;
    public bool twentytwo;
    public bool twentythree;
    public bool twentyfour;
    public bool twentyfive;
    public bool twentysix;
    public bool twentyseven;
    public bool twentyeight;
    public bool twentynine;
    public bool thirty;
    public bool thirtyone;
    public bool thirtytwo;
    public bool thirtythree;
    public bool thirtyfour;
    public bool thirtyfive;
    public bool thirtysix;
    public bool thirtyseven;
    public bool thirtyeight;
    public bool thirtynine;
    public bool fourty;

    /// <summary>
    /// This is held only in this instance, so the unlock call is made once rather than on every
    /// frame that the flags stay true.
    /// </summary>
    private bool avidReader;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any single false flag blocks the unlock. Nothing here clears the flags, so once all
        // forty are set the condition stays true.
        if (one && two && three && four && five && six && seven && eight && nine && ten && eleven && twelve && thirteen && fourteen && fifteen && sixteen && seventeen && eighteen && nineteen && twenty && twentyone && twentytwo && twentythree && twentyfour && twentyfive && twentysix && twentyseven && twentyeight && twentynine && thirty && thirtyone && thirtytwo && thirtythree && thirtyfour && thirtyfive && thirtysix && thirtyseven && thirtyeight && thirtynine && fourty)
        {
            if (!avidReader)
            {
                avidReader = true;
                // popUp is raised before the unlock call, the same order PlayerCollision uses for
                // its achievements.
                AllAchievements.control.popUp = true;
                AllAchievements.control.AchievementUnlocked("AVID READER");
            }
        }
    }
}
