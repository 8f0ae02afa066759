/*
 * Handles the player's fruit pickups and the timed power-ups they trigger. Each ColorOrb collision
 * updates the held color number, raises flags for ScoreUpdater and MaterialManager, and may start
 * a power-up: either one chosen at random or, after enough super fruits, a dance that switches the
 * music to funk. Update counts down the power-up timer, clears every effect flag when it runs out,
 * and tracks the FAVORITE COLOR achievement. On destruction it hands the death position to the
 * camera and tomb and flags game over.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{

    private GameObject player;

    public bool colorChange;

    public bool powerUp;
    /// <summary>
    /// Seconds left of the current power-up; reset to 10 whenever one ends.
    /// </summary>
    public float timer;
    private float roll;

    public bool laneSpeed;
    public bool laneSlow;
    public bool one;
    public bool two;
    public bool three;
    public bool four;
    public bool five;

    public bool collect;

    public bool mirror;

    public bool small;

    public bool dance;

    public bool funkin;

    

    public bool refill;

    /// <summary>
    /// Current color, 1 to 5, taken from the last normal fruit eaten; starts at 3.
    /// </summary>
    public int colorNum;
    public bool sameColor;

    public string fruit = string.Empty;

    private GameObject tomb;

    public Animator anim;

    public bool startGame;

    private float time;
    private int lastColor;
    private bool colorChanged;
    private bool superFruitGathered;

    public int fruits;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");

        colorChange = false;
        powerUp = false;
        timer = 10;
        colorNum = 3;

        tomb = GameObject.FindWithTag("Tomb");
        // The tomb is cached before it is deactivated, because FindWithTag does not return
        // inactive objects. OnDestroy reactivates it through this reference.
        tomb.SetActive(false);

        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (powerUp == true)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }

            else
            {
                // Every effect and lane flag is cleared together, so the next power-up starts from
                // nothing. Clearing refill also allows one timer refill in the next dance.
                powerUp = false;
                laneSpeed = false;
                laneSlow = false;
                mirror = false;
                small = false;
                dance = false;
                refill = false;
                one = false;
                two = false;
                three = false;
                four = false;
                five = false;

                timer = 10;

                // Main music is requested again only if ScoreUpdater's burst and depression flags
                // are both false.
                if(funkin == true)
                {
                    if (GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().burst == false && GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().depression == false)
                    {
                        MusicControl.control.playMain = true;
                    }

                    funkin = false;
                }
            }
        }

        if (startGame == true && AllAchievements.control.favoriteColor == false)
        {
            time += Time.deltaTime;

            // colorChanged latches the color at the start of each window. A color change or a
            // super fruit restarts the 30 seconds and releases the latch, so the next frame
            // records the new color.
            if (!colorChanged)
            {
                lastColor = colorNum;

                colorChanged = true;
            }
            
            if(lastColor != colorNum || superFruitGathered == true)
            {
                time = 0;

                colorChanged = false;

                superFruitGathered = false;
            }

            // Once favoriteColor is set the outer condition fails, so the unlock fires once.
            if(time >= 30)
            {
                AllAchievements.control.favoriteColor = true;

                AllAchievements.control.popUp = true;

                AllAchievements.control.AchievementUnlocked("FAVORITE COLOR");
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ColorOrb")
        {
            // Counts every orb, super fruit included.
            fruits++;

            if (col.gameObject.name != "Super Fruit")
            {
                GetComponent<TriggerSound>().playSound = true;

                // Eating the color already held flags sameColor and names its lane; for example,
                // colorNum 3 with rollNum 3 gives "Lane3". Either way, the held color then becomes
                // the orb's roll.
                if (colorNum == col.gameObject.GetComponent<TextureScroll>().rollNum)
                {
                    if (colorNum == 1)
                    {
                        sameColor = true;
                        fruit = "Lane1";
                    }

                    if (colorNum == 2)
                    {
                        sameColor = true;
                        fruit = "Lane2";
                    }

                    if (colorNum == 3)
                    {
                        sameColor = true;
                        fruit = "Lane3";
                    }

                    if (colorNum == 4)
                    {
                        sameColor = true;
                        fruit = "Lane4";
                    }

                    if (colorNum == 5)
                    {
                        sameColor = true;
                        fruit = "Lane5";
                    }
                }

                colorNum = col.gameObject.GetComponent<TextureScroll>().rollNum;
            }

            // Unity's Destroy takes effect at the end of the frame, so the reads of col.gameObject
            // below still work.
            Destroy(col.gameObject);



            GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().orb = true;

            colorChange = true;

            collect = true;

            if (col.gameObject.name == "Super Fruit")
            {
                GetComponent<TriggerSound>().playSound2 = true;
                GetComponent<TriggerSound>().playSound3 = true;

                superFruitGathered = true;

                GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().superFruit = true;
                GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().superOrb = true;

                // MaterialManager.NextPallet sets these flags in a later Update, so this check
                // sees only earlier pickups. The first two super fruits set them, and the third
                // triggers Dance.
                if (GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().brightFruit == true && GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().warmFruit == true)
                {
                    Dance();
                }
            }

            // Dance already sets powerUp, so this does not start a second power-up on the same
            // pickup.
            if (col.gameObject.GetComponent<TextureScroll>().power && powerUp == false)
                PowerUpManager();
        }
    }

    private void PowerUpManager()
    {
        if (dance)
        {
            MusicControl.control.playFunk = true;
            funkin = true;
            powerUp = true;
        }
        else
        {
            powerUp = true;

            // Float Random.Range includes both ends. The cut points give speed about 3/15 and
            // slow, mirror and small about 4/15 each, and the last test always passes.
            roll = Random.Range(0f, 15f);

            if (roll <= 3)
                SpeedUpLane();

            else if (roll <= 7)
                SlowDownLane();

            else if (roll <= 11)
                Mirror();

            else if (roll <= 15)
                Small();
        }
    }

    private void SpeedUpLane()
    {
        laneSpeed = true;

        LaneRoll();
    }

    private void SlowDownLane()
    {
        laneSlow = true;

        LaneRoll();
    }

    private void Mirror()
    {
        mirror = true;
    }

    private void Small()
    {
        small = true;
    }

    private void Dance()
    {
        dance = true;

        GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().brightFruit = false;
        GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().warmFruit = false;
        GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().pastelFruit = false;

        // One refill per power-up: refill stays true until the timer runs out.
        if (timer < 10 && refill == false)
        {
            timer = 10;

            refill = true;
        }

        if(AllAchievements.control.getFunky == false)
        {
            AllAchievements.control.getFunky = true;

            AllAchievements.control.popUp = true;

            AllAchievements.control.AchievementUnlocked("GET FUNKY");
        }

        // The lane flags come from a speed or slow power-up still running, so all five must have
        // been rolled.
        if (AllAchievements.control.backUpDancers == false && one && two && three && four && five)
        {
            AllAchievements.control.backUpDancers = true;

            AllAchievements.control.popUp = true;

            AllAchievements.control.AchievementUnlocked("BACK-UP DANCERS");
        }

        // dance is now true, so PowerUpManager takes its funk branch even if another power-up is
        // already active.
        PowerUpManager();
    }

    private void LaneRoll()
    {
        // Each lane is flagged independently with about even odds, and flags already true stay
        // true. If lane five misses and none is set, the whole roll repeats, so at least one lane
        // ends up flagged. For example, rolls 0.4, 1.7, 1.2, 0.9 and 1.5 flag one and four.
        roll = Random.Range(0f, 2f);

        if (roll <= 1)
        {
            one = true;
        }

        roll = Random.Range(0f, 2f);

        if (roll <= 1)
        {
            two = true;
        }

        roll = Random.Range(0f, 2f);

        if (roll <= 1)
        {
            three = true;
        }

        roll = Random.Range(0f, 2f);

        if (roll <= 1)
        {
            four = true;
        }

        roll = Random.Range(0f, 2f);

        if (roll <= 1)
        {
            five = true;
        }

        else if (one == false && two == false && three == false && four == false && five == false)
        {
            LaneRoll();
        }
    }

    void OnDestroy()
    {
        // The death position goes to CameraFlip before deathCam is raised.
        GameObject.FindWithTag("MainCamera").GetComponent<CameraFlip>().deathX = transform.position.x;
        GameObject.FindWithTag("MainCamera").GetComponent<CameraFlip>().deathY = transform.position.y;
        GameObject.FindWithTag("MainCamera").GetComponent<CameraFlip>().deathZ = transform.position.z;

        GameObject.FindWithTag("MainCamera").GetComponent<CameraFlip>().deathCam = true;

        tomb.SetActive(true);

        tomb.GetComponent<TriggerSound>().playSound = true;

        // After SetActive(true) the tomb can be found by tag again.
        GameObject.FindWithTag("Tomb").GetComponent<TombDrop>().playerPosition = transform.position;
        GameObject.FindWithTag("Tomb").GetComponent<TombDrop>().drop = false;

        GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().gameOver = true;
    }
}
