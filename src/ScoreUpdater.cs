/*
 * Keeps a per-frame score while the game runs. Frames where the player's lane
 * (PlayerMovement.ZPos) matches the playerNum of the PlayerTex object add points, and the rest
 * take points away. Matching frames fill burstMeter and mismatching frames fill depressionMeter; a
 * full meter starts a 20-second burst or depression mode whose multipliers change those same
 * per-frame gains and losses. Orb pickups come in through the public orb and superOrb flags, which
 * ScoreUpdate clears after adding their bonus. Score, loss and mode totals unlock achievements on
 * AllAchievements.control, and once gameOver is set the rounded score is compared with and stored
 * as the high score a single time.
 */
using UnityEngine;

public class ScoreUpdater : MonoBehaviour
{
    /// <summary>
    /// Lane 1 to 5 copied from the player's ZPos. It stays 0 until a ZPos in that range is seen,
    /// and while it is 0 ScoreUpdate neither gains nor loses lane points.
    /// </summary>
    private int laneCheck;

    /// <summary>
    /// ScoreUpdate subtracts with no floor, so the score can go negative.
    /// </summary>
    public float score;

    /// <summary>
    /// A one-shot request: the next ScoreUpdate adds the orb bonus and sets this back to false.
    /// </summary>
    public bool orb;

    /// <summary>
    /// Grows by 0.00075 per matching frame while no mode is active, so reaching 1 takes 1334 frames
    /// (1 / 0.00075 = 1333.3). On reaching 1 it is held at 0.999 until Burst resets it to 0.
    /// </summary>
    public float burstMeter;
    /// <summary>
    /// Same rule for mismatching frames, and reaching 1 starts depression.
    /// </summary>
    public float depressionMeter;

    /// <summary>
    /// While either mode is true neither meter advances, so no meter can newly reach 1 during a
    /// mode.
    /// </summary>
    public bool burst;
    public bool depression;

    /// <summary>
    /// Scales the 0.6 gain and the 1.2 loss per frame: 1 and 1 normally, 10 and 0.25 in burst (6
    /// gained, 0.3 lost per frame), 0 and 5 in depression (nothing gained, 6 lost per frame).
    /// </summary>
    float bonusMultiplier;
    float penaltyMultiplier;

    /// <summary>
    /// Applied once per frame, not per second, so the scoring rate follows the frame rate.
    /// </summary>
    float scorePlusRate = 0.6f;
    float scoreMinusRate = 1.2f;

    /// <summary>
    /// Seconds left in the current mode. Burst and Depression both count it down with
    /// Time.deltaTime, and each resets it to 20 when its mode ends.
    /// </summary>
    float timer;

    GameObject player;
    /// <summary>
    /// One-shot like orb, worth a flat 2000.
    /// </summary>
    public bool superOrb;
    /// <summary>
    /// Nothing in Update runs until this is true.
    /// </summary>
    public bool startGame;

    GameObject achievements;

    /// <summary>
    /// Tally for the current mode: gains during a burst (for CAPITALIZE) or losses during a
    /// depression (for DAMAGE CONTROL). It is zeroed whenever either mode ends.
    /// </summary>
    float gainLossCheck;
    /// <summary>
    /// Total of every lane penalty this run. It only ever decreases and is never reset here, so the
    /// loss achievements count across modes.
    /// </summary>
    float lossCheck;

    int finalScore;
    /// <summary>
    /// Makes the game-over bookkeeping run once, even if gameOver stays true on later frames.
    /// </summary>
    bool scoreSent;

    public bool gameOver;

    public bool soundBurst;

    void Start()
    {
        burstMeter = 0;
        depressionMeter = 0;

        score = 0;

        bonusMultiplier = 1;
        penaltyMultiplier = 1;

        orb = false;

        burst = false;

        depression = false;

        timer = 20f;

        // Looked up once. If the player object is destroyed later, the reference compares equal to
        // null, so lane scoring stops while the game-over block below still runs.
        player = GameObject.FindWithTag("Player");

        achievements = GameObject.FindWithTag("VariableHolder");
    }

    void Update()
    {
        if (startGame)
        {
            if (player != null)
            {
                // A ZPos outside 1 to 5 leaves laneCheck at its previous lane.
                if (player.GetComponent<PlayerMovement>().ZPos == 1)
                {
                    laneCheck = 1;
                }
                if (player.GetComponent<PlayerMovement>().ZPos == 2)
                {
                    laneCheck = 2;
                }
                if (player.GetComponent<PlayerMovement>().ZPos == 3)
                {
                    laneCheck = 3;
                }
                if (player.GetComponent<PlayerMovement>().ZPos == 4)
                {
                    laneCheck = 4;
                }
                if (player.GetComponent<PlayerMovement>().ZPos == 5)
                {
                    laneCheck = 5;
                }

                // ScoreUpdate runs before the meter checks. A meter filled this frame switches its
                // mode on in the same frame, and the new multipliers take effect from the next
                // ScoreUpdate.
                ScoreUpdate();

                if (burstMeter >= 1f)
                {
                    burst = true;
                    // Held just below 1 so this trigger, with its sounds and music change, fires
                    // only once per burst; the meter does not move again until Burst resets it to
                    // 0.
                    burstMeter = 0.999f;
                    GameObject.FindWithTag("Burst").GetComponent<TriggerSound>().playSound = true;
                    player.GetComponent<TriggerSound>().playSound6 = true;
                    MusicControl.control.playBurst = true;
                }

                if (burst)
                {
                    // Called every frame of the mode. It sets the multipliers and counts down the
                    // timer, and it ends the mode once the timer is at or below 0.
                    Burst();
                }

                if (depressionMeter >= 1f)
                {
                    depression = true;
                    // Same one-shot hold as for burst, here with playSound5 and the heavy music.
                    depressionMeter = 0.999f;
                    GameObject.FindWithTag("Depression").GetComponent<TriggerSound>().playSound = true;
                    player.GetComponent<TriggerSound>().playSound5 = true;
                    MusicControl.control.playHeavy = true;
                }

                if (depression)
                {
                    Depression();
                }
            }
            
            // Sits outside the player check, so it still runs after the player object is gone.
            if (gameOver && !scoreSent)
            {
                // Rounded to the nearest integer, so 1234.6 becomes 1235. The achievements and
                // highScore below use this rounded value.
                finalScore = Mathf.RoundToInt(score);
                if (!AllAchievements.control.shakeItOff && finalScore < 0)
                {
                    AllAchievements.control.shakeItOff = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("SHAKE IT OFF");
                }
                // IMPROVEMENT needs a stored highScore other than -10000000 that this run beats.
                // It is checked before highScore is overwritten below, because afterwards
                // finalScore could no longer exceed it.
                if (!AllAchievements.control.improvement && AllAchievements.control.highScore != -10000000 && finalScore > AllAchievements.control.highScore)
                {
                    AllAchievements.control.improvement = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("IMPROVEMENT");
                }
                if (finalScore > AllAchievements.control.highScore)
                {
                    AllAchievements.control.highScore = finalScore;
                }
                scoreSent = true;
            }
        }
    }

    /// <summary>
    /// Applies one frame of scoring. The five lane branches are the same apart from the lane
    /// number: if PlayerTex's playerNum equals laneCheck the frame is a gain, otherwise a loss.
    /// After that it adds any pending orb bonus and checks the score and loss thresholds, each
    /// achievement guarded by its own flag so it unlocks once.
    /// </summary>
    void ScoreUpdate()
    {
        if (laneCheck == 1)
        {
            // An object tagged PlayerTex with a TextureScroll must exist while scoring runs,
            // because it is looked up every frame and used without a null check.
            if (GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum == 1)
            {
                score += scorePlusRate * bonusMultiplier;
                if (!burst && !depression)
                {
                    burstMeter += 0.00075f;
                }
                // Only gains made during a burst count toward CAPITALIZE. At the burst rate of 6
                // per frame, 2500 is reached after 417 frames, and the tally resets when the burst
                // ends.
                if (!AllAchievements.control.capitalize && burst)
                {
                    gainLossCheck += scorePlusRate * bonusMultiplier;
                    if (gainLossCheck >= 2500)
                    {
                        AllAchievements.control.capitalize = true;
                        AllAchievements.control.popUp = true;
                        AllAchievements.control.AchievementUnlocked("CAPITALIZE");
                    }
                }
            }
            else
            {
                score -= scoreMinusRate * penaltyMultiplier;
                // The loss goes both to score and to the lossCheck running total.
                lossCheck -= scoreMinusRate * penaltyMultiplier;
                if (!burst && !depression)
                {
                    depressionMeter += 0.00075f;
                }
                // During a depression, losses are tallied for DAMAGE CONTROL. Depression awards it
                // at the end if the tally is still at least -100, which allows at most 16
                // mismatching frames at 6 per frame.
                if (!AllAchievements.control.damageControl && depression)
                {
                    gainLossCheck -= scoreMinusRate * penaltyMultiplier;
                }
            }
        }
        else if (laneCheck == 2)
        {
            if (GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum == 2)
            {
                score += scorePlusRate * bonusMultiplier;
                if (!burst && !depression)
                {
                    burstMeter += 0.00075f;
                }
                if (!AllAchievements.control.capitalize && burst)
                {
                    gainLossCheck += scorePlusRate * bonusMultiplier;
                    if (gainLossCheck >= 2500)
                    {
                        AllAchievements.control.capitalize = true;
                        AllAchievements.control.popUp = true;
                        AllAchievements.control.AchievementUnlocked("CAPITALIZE");
                    }
                }
            }
            else
            {
                score -= scoreMinusRate * penaltyMultiplier;
                lossCheck -= scoreMinusRate * penaltyMultiplier;
                if (!burst && !depression)
                {
                    depressionMeter += 0.00075f;
                }
                if (!AllAchievements.control.damageControl && depression)
                {
                    gainLossCheck -= scoreMinusRate * penaltyMultiplier;
                }
            }
        }
        else if (laneCheck == 3)
        {
            if (GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum == 3)
            {
                score += scorePlusRate * bonusMultiplier;
                if (!burst && !depression)
                {
                    burstMeter += 0.00075f;
                }
                if (!AllAchievements.control.capitalize && burst)
                {
                    gainLossCheck += scorePlusRate * bonusMultiplier;
                    if (gainLossCheck >= 2500)
                    {
                        AllAchievements.control.capitalize = true;
                        AllAchievements.control.popUp = true;
                        AllAchievements.control.AchievementUnlocked("CAPITALIZE");
                    }
                }
            }
            else
            {
                score -= scoreMinusRate * penaltyMultiplier;
                lossCheck -= scoreMinusRate * penaltyMultiplier;
                if (!burst && !depression)
                {
                    depressionMeter += 0.00075f;
                }
                if (!AllAchievements.control.damageControl && depression)
                {
                    gainLossCheck -= scoreMinusRate * penaltyMultiplier;
                }
            }
        }
        else if (laneCheck == 4)
        {
            if (GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum == 4)
            {
                score += scorePlusRate * bonusMultiplier;
                if (!burst && !depression)
                {
                    burstMeter += 0.00075f;
                }
                if (!AllAchievements.control.capitalize && burst)
                {
                    gainLossCheck += scorePlusRate * bonusMultiplier;
                    if (gainLossCheck >= 2500)
                    {
                        AllAchievements.control.capitalize = true;
                        AllAchievements.control.popUp = true;
                        AllAchievements.control.AchievementUnlocked("CAPITALIZE");
                    }
                }
            }
            else
            {
                score -= scoreMinusRate * penaltyMultiplier;
                lossCheck -= scoreMinusRate * penaltyMultiplier;
                if (!burst && !depression)
                {
                    depressionMeter += 0.00075f;
                }
                if (!AllAchievements.control.damageControl && depression)
                {
                    gainLossCheck -= scoreMinusRate * penaltyMultiplier;
                }
            }
        }
        else if (laneCheck == 5)
        {
            if (GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum == 5)
            {
                score += scorePlusRate * bonusMultiplier;
                if (!burst && !depression)
                {
                    burstMeter += 0.00075f;
                }
                if (!AllAchievements.control.capitalize && burst)
                {
                    gainLossCheck += scorePlusRate * bonusMultiplier;
                    if (gainLossCheck >= 2500)
                    {
                        AllAchievements.control.capitalize = true;
                        AllAchievements.control.popUp = true;
                        AllAchievements.control.AchievementUnlocked("CAPITALIZE");
                    }
                }
            }
            else
            {
                score -= scoreMinusRate * penaltyMultiplier;
                lossCheck -= scoreMinusRate * penaltyMultiplier;
                if (!burst && !depression)
                {
                    depressionMeter += 0.00075f;
                }
                if (!AllAchievements.control.damageControl && depression)
                {
                    gainLossCheck -= scoreMinusRate * penaltyMultiplier;
                }
            }
        }

        if (orb)
        {
            // powerUp on PlayerCollision triples the orb bonus from 200 to 600. Clearing the flag
            // afterwards stops one pickup from scoring on every frame.
            if (player.GetComponent<PlayerCollision>().powerUp)
            {
                score += 600f;
            }
            else
            {
                score += 200f;
            }
            
            orb = false;
        }

        if (superOrb)
        {
            score += 2000f;
            superOrb = false;
        }

        // Thresholds are checked against the live score every frame. If the score later falls back
        // below a threshold, the achievement already unlocked stays unlocked.
        if (!AllAchievements.control.justStartingOut && score >= 1000)
        {
            AllAchievements.control.justStartingOut = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("JUST STARTING OUT");
        }
        if (!AllAchievements.control.warmingUp && score >= 5000)
        {
            AllAchievements.control.warmingUp = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("WARMING UP");
        }
        if (!AllAchievements.control.gotTheHangOfIt && score >= 10000)
        {
            AllAchievements.control.gotTheHangOfIt = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("GOT THE HANG OF IT");
        }
        if (!AllAchievements.control.hittingAGroove && score >= 25000)
        {
            AllAchievements.control.hittingAGroove = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("HITTING A GROOVE");
        }
        if (!AllAchievements.control.prettyGood && score >= 50000)
        {
            AllAchievements.control.prettyGood = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("PRETTY GOOD");
        }
        if (!AllAchievements.control.impressive && score >= 100000)
        {
            AllAchievements.control.impressive = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("IMPRESSIVE");
        }
        if (!AllAchievements.control.amazing && score >= 250000)
        {
            AllAchievements.control.amazing = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("AMAZING");
        }
        if (!AllAchievements.control.unbelievable && score >= 500000)
        {
            AllAchievements.control.unbelievable = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("UNBELIEVABLE");
        }
        if (!AllAchievements.control.millionaire && score >= 1000000)
        {
            AllAchievements.control.millionaire = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("MILLIONAIRE");
        }
        // At the normal 1.2 per frame, lossCheck passes -1000 after 834 mismatching frames; at the
        // depression rate of 6 per frame it takes 167.
        if (!AllAchievements.control.chumpChange && lossCheck <= -1000f)
        {
            AllAchievements.control.chumpChange = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("CHUMP CHANGE");
        }
        if (!AllAchievements.control.downTheDrain && lossCheck <= -2500f)
        {
            AllAchievements.control.downTheDrain = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("DOWN THE DRAIN");
        }
        if (!AllAchievements.control.ruleBreaker && lossCheck <= -5000f)
        {
            AllAchievements.control.ruleBreaker = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("RULE BREAKER");
        }
        if (!AllAchievements.control.bigLoser && lossCheck <= -10000f)
        {
            AllAchievements.control.bigLoser = true;
            AllAchievements.control.popUp = true;
            AllAchievements.control.AchievementUnlocked("BIG LOSER");
        }
    }

    /// <summary>
    /// Runs each frame while burst is true. While time remains it forces the burst multipliers and
    /// subtracts the frame time. On the first frame with the timer at or below 0, it restores the
    /// multipliers, empties burstMeter, restarts the timer at 20, asks for the main music unless
    /// the player is dancing, and drops the CAPITALIZE tally.
    /// </summary>
    void Burst()
    {
        if (timer > 0)
        {
            bonusMultiplier = 10f;
            penaltyMultiplier = 0.25f;
            timer -= Time.deltaTime;
        }
        else
        {
            burst = false;
            burstMeter = 0;
            bonusMultiplier = 1;
            penaltyMultiplier = 1;
            timer = 20f;
            if (!player.GetComponent<PlayerCollision>().dance)
            {
                MusicControl.control.playMain = true;
            }
            gainLossCheck = 0f;
        }
    }

    /// <summary>
    /// Mirror of Burst with the depression multipliers. DAMAGE CONTROL is judged before
    /// gainLossCheck is zeroed, because zeroing first would make the -100 test always pass.
    /// </summary>
    void Depression()
    {
        if (timer > 0)
        {
            bonusMultiplier = 0f;
            penaltyMultiplier = 5f;
            timer -= Time.deltaTime;
        }
        else
        {
            depression = false;
            depressionMeter = 0;
            bonusMultiplier = 1;
            penaltyMultiplier = 1;
            timer = 20f;
            if (!player.GetComponent<PlayerCollision>().dance)
            {
                MusicControl.control.playMain = true;
            }
            if (!AllAchievements.control.damageControl && gainLossCheck >= -100)
            {
                AllAchievements.control.damageControl = true;
                AllAchievements.control.popUp = true;
                AllAchievements.control.AchievementUnlocked("DAMAGE CONTROL");
            }
            gainLossCheck = 0f;
        }
    }
}
