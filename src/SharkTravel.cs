/*
 * Moves a shark along its lane toward x 18 while the player exists, first pulling it down to lane
 * height if it sits above y 6.37. Start reads the shark's lane, 1 to 5, from its name and fixes
 * the target at (18, 6.36, current z). MoveDownLane reads PlayerCollision every frame to decide
 * whether the shark stops for a dance or is marked as slowed in its lane. Once the player is gone,
 * a shark above y 6.37 only drops 0.1 per frame.
 */
using UnityEngine;

public class SharkTravel : MonoBehaviour
{

    /// <summary>
    /// Set to 0.3 in Start; the movement in MoveDownLane uses its own local speed instead.
    /// </summary>
    public float speed;

    public float slow;

    /// <summary>
    /// At most one is set, from the names Shark 1 to Shark 5. It is matched against
    /// PlayerCollision's one to five flags for lane slowing.
    /// </summary>
    bool lane1;
    bool lane2;
    bool lane3;
    bool lane4;
    bool lane5;

    GameObject player;

    Vector3 target;
    Vector3 startPosition;

    bool move = true;

    bool positionGot;

    float timeToReachTarget;

    float slowTime;

    bool speedTransition;
    bool isSlowed;

    void Start()
    {
        speed = 0.3f;
        slow = 0.3f;
        if (gameObject.name == "Shark 1")
        {
            lane1 = true;
        }
        else if (gameObject.name == "Shark 2")
        {
            lane2 = true;
        }
        else if (gameObject.name == "Shark 3")
        {
            lane3 = true;
        }
        else if (gameObject.name == "Shark 4")
        {
            lane4 = true;
        }
        else if (gameObject.name == "Shark 5")
        {
            lane5 = true;
        }
        player = GameObject.FindWithTag("Player");

        // Target y 6.36 is just below the 6.37 threshold Update tests, so a shark at lane height
        // stays in the MoveDownLane branch.
        target = new Vector3(18, 6.36f, transform.position.z);

        timeToReachTarget = 1;

        slowTime = 0.9f;
    }

    void Update()
    {
        if (player != null)
        {
            if (transform.position.y > 6.37f)
            {
                // progress is local and starts at 0 every frame, so each frame moves the shark the
                // fraction deltaTime / 0.45 of its remaining height above 5.37. At 60 fps that is
                // 0.0167 / 0.45 ≈ 0.037, so from y 8.8 it drops about 0.13.
                float progress = 0f;
                float timeToReachPoint = 0.45f;

                Vector3 startOrbPosition = transform.position;
                Vector3 endOrbPosition = new Vector3(transform.position.x, 5.37f, transform.position.z);

                if (progress < 1f)
                {
                    progress += Time.deltaTime / timeToReachPoint;
                    transform.position = Vector3.Lerp(startOrbPosition, endOrbPosition, progress);
                }
            }
            else
            {
                MoveDownLane(transform, target, timeToReachTarget);

                isSlowed = false;

                // From x 14 the shark gets an extra 0.3 along x each frame on top of the
                // MoveTowards step.
                if (transform.position.x >= 14)
                {
                    move = false;
                    transform.position += new Vector3(0.3f, 0, 0);
                }
            }
        }

        if (player == null)
        {
            if (transform.position.y > 6.37f)
            {
                // Without a player, only sharks above lane height move, sinking 0.1 per frame
                // until y is at or below 6.37.
                transform.position -= new Vector3(0, 0.1f, 0);
            }
        }
    }

    /// <summary>
    /// Moves the shark toward the target field by Time.deltaTime * speed per frame with
    /// MoveTowards, which stops exactly at the target. speed is 0 while the player dances and 22
    /// units per second otherwise, since normSpeed and slowSpeed are both 22; at 50 fps that is
    /// 0.44 per frame. When laneSlow is on and this shark's lane flag matches the player's,
    /// timeToMove becomes slowTime (0.9) and isSlowed and speedTransition are raised; otherwise
    /// timeToMove becomes 1.7 and speedTransition is cleared.
    /// </summary>
    void MoveDownLane(Transform transform, Vector3 position, float timeToMove)
    {
        Vector3 currentPos = transform.position;
        float progress = 0f;
        float speed = 22;
        float normSpeed = 22;
        float slowSpeed = 22;

        if (progress < 1f)
        {
            if (player == null)
            {
                progress = 1;
            }
            if (player != null)
            {
                if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                {
                    // timeToMove only feeds progress; the zero speed is what holds the shark in
                    // place during the dance.
                    timeToMove = 10000;
                    speed = 0;
                }
                else
                {
                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane1 && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().one)
                    {
                        if (transform.position.y <= 6.37f && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                        {
                            timeToMove = slowTime;
                            speed = slowSpeed;
                            isSlowed = true;
                            speedTransition = true;
                        }
                    }
                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane2 && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().two)
                    {
                        if (transform.position.y <= 6.37f && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                        {
                            timeToMove = slowTime;
                            speed = slowSpeed;
                            isSlowed = true;
                            speedTransition = true;
                        }
                    }
                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane3 && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().three)
                    {
                        if (transform.position.y <= 6.37f && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                        {
                            timeToMove = slowTime;
                            speed = slowSpeed;
                            isSlowed = true;
                            speedTransition = true;
                        }
                    }
                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane4 && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().four)
                    {
                        if (transform.position.y <= 6.37f && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                        {
                            timeToMove = slowTime;
                            speed = slowSpeed;
                            isSlowed = true;
                            speedTransition = true;
                        }
                    }
                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane5 && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().five)
                    {
                        if (transform.position.y <= 6.37f && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
                        {
                            timeToMove = slowTime;
                            speed = slowSpeed;
                            isSlowed = true;
                            speedTransition = true;
                        }
                    }
                    else
                    {
                        timeToMove = 1.7f;
                        speed = normSpeed;
                        speedTransition = false;
                    }
                }

                progress += Time.deltaTime / timeToMove;
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
            }
        }
    }
}
