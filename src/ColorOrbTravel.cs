/*
 * Moves an orb along its lane toward a fixed target at x=18, y=6, choosing its speed each frame
 * from the player's state. While the orb is at or above y=6, Update eases it down toward y=5.
 * Below that, MoveDownLane steps it with Vector3.MoveTowards until x reaches 8, and then movement
 * stops. The step speed comes from the PlayerCollision on the "Player" object: zero while dancing,
 * 3 when its lane is slowed, and otherwise fastSpeed, which rises with the SkyChanger stage flags.
 * Once the player is gone the orb only sinks back toward y=6.
 */
using UnityEngine;

public class ColorOrbTravel : MonoBehaviour {
    public float speed; public float slow;
    /// <summary>
    /// Start sets at most one of these from the object's name ("Color Orb 1" to "Color Orb 5"); it
    /// picks which PlayerCollision flag (one to five) can slow this orb, so an orb with any other
    /// name is never slowed.
    /// </summary>
    private bool lane1; private bool lane2; private bool lane3; private bool lane4; private bool lane5;
    private GameObject player; private Vector3 target;
    private float timeToReachTarget; private float slowTime;
    private bool speedTransition; private bool isSlowed;
    private bool move = true;

    /// <summary>
    /// Default step speed in units per second; Update raises it by sky stage (15.5, 17, 18.5, 20)
    /// and MoveDownLane pins it to 24 for "Super Fruit".
    /// </summary>
    private float fastSpeed = 14f;

    // Start is called before the first frame update
    void Start() {
        speed = 0.218f; slow = 0.060f;

        if (this.gameObject.name == "Color Orb 1") lane1 = true;
        else if (this.gameObject.name == "Color Orb 2") lane2 = true;
        else if (this.gameObject.name == "Color Orb 3") lane3 = true;
        else if (this.gameObject.name == "Color Orb 4") lane4 = true;
        else if (this.gameObject.name == "Color Orb 5") lane5 = true;
        player = GameObject.FindWithTag("Player");

        // The target keeps the orb's own z, so it moves only in x and y and stays at its lane's
        // depth.
        target = new Vector3(18f, 6f, transform.position.z);
        // Passed to MoveDownLane as timeToMove, where it only feeds a local counter; the distance
        // per frame there depends on speed alone.
        timeToReachTarget = 1.7f;
        slowTime = 5.6f;
    }

    // Update is called once per frame
    void Update() {
        if (player != null) {
            // At or above y=6 the orb has not dropped into its lane yet, so it is pulled down
            // instead of sent along the lane.
            if (transform.position.y >= 6f) {
                float t = 0f;

                // SETTING SPEED //
                float timeToMove = 0.45f;

                // FROM ORIGIN TO TARGET POSITION //
                Vector3 originPos = transform.position;
                Vector3 destPos = new Vector3(transform.position.x, 5f, transform.position.z);

                // t restarts at 0 every frame, so each frame covers deltaTime / 0.45 of the
                // remaining gap; at 60 fps that is about 3.7% of the way to y=5.
                if (t < 1f) {
                    t += Time.deltaTime / timeToMove;
                    transform.position = Vector3.Lerp(originPos, destPos, t);
                }

                if (this.gameObject.name == "Super Fruit") timeToReachTarget = 0.65f;
            }

            else {
                if (move) {
                    MoveDownLane(transform, target, timeToReachTarget);
                    isSlowed = false;

                    // Once x reaches 8, move stays false for the rest of the orb's life, so
                    // MoveDownLane is never called again and the orb stops after a final 0.1 shift
                    // in x.
                    if (transform.position.x >= 8f) {
                        move = false;
                        transform.position += new Vector3(0.1f, 0f, 0f);
                    }
                }
            }

            // "Super Fruit" is skipped because MoveDownLane forces its speed to 24. The checks run
            // after MoveDownLane, so a new stage takes effect on the next frame. change4 is
            // checked last and so wins once it is set.
            if (this.gameObject.name != "Super Fruit") {
                if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change1 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2)
                    fastSpeed = 15.5f;
                if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3)
                    fastSpeed = 17.0f;
                if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4)
                    fastSpeed = 18.5f;
                if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4)
                    fastSpeed = 20.0f;
            }
        }

        // With the player destroyed, the orb drops 0.1 per frame while above y=6; for example,
        // from y=6.25 it stops at about 5.95.
        if (player == null) {
            StopAllCoroutines();
            if (transform.position.y > 6f)
                transform.position -= new Vector3(0f, 0.1f, 0f);
        }
    }

    /// <summary>
    /// Steps the orb toward the target field by Time.deltaTime * speed, with speed chosen here from
    /// the player's flags and the orb's lane. Update calls it once per frame while move is true.
    /// </summary>
    private void MoveDownLane(Transform transform, Vector3 position, float timeToMove) {
        Vector3 origin = transform.position;
        float t = 0f;
        float speed = 14f;
        if (this.gameObject.name == "Super Fruit") {
            speed = 24f;
            fastSpeed = 24f;
        }
        float slowSpeed = 3f;

        if (t < 1f) {
            // Without a player no speed is chosen and the orb is not moved this frame.
            if (player == null) t = 1f;

            if (player != null) {
                // Dancing freezes the orb: a speed of 0 makes MoveTowards leave it in place.
                if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance) {
                    timeToMove = 10000f;
                    speed = 0f;
                }

                else {
                    // Slowed only when laneSlow and this orb's lane flag are both set, the orb is
                    // at or below y=6, and the player is not dancing. For example, Color Orb 3
                    // with laneSlow and three set moves at 3 units per second instead of
                    // fastSpeed.
                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane1 == true && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().one == true
                        && transform.position.y <= 6f && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
                        timeToMove = slowTime;
                        speed = slowSpeed;
                        isSlowed = true;
                        speedTransition = true;
                    }

                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane2 == true && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().two == true
                        && transform.position.y <= 6f && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
                        timeToMove = slowTime;
                        speed = slowSpeed;
                        isSlowed = true;
                        speedTransition = true;
                    }

                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane3 == true && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().three == true
                        && transform.position.y <= 6f && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
                        timeToMove = slowTime;
                        speed = slowSpeed;
                        isSlowed = true;
                        speedTransition = true;
                    }

                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane4 == true && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().four == true
                        && transform.position.y <= 6f && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
                        timeToMove = slowTime;
                        speed = slowSpeed;
                        isSlowed = true;
                        speedTransition = true;
                    }

                    else if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow && lane5 == true && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().five == true
                        && transform.position.y <= 6f && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == false) {
                        timeToMove = slowTime;
                        speed = slowSpeed;
                        isSlowed = true;
                        speedTransition = true;
                    }

                    else {
                        // No slow condition matched, so the orb runs at the current stage's
                        // fastSpeed.
                        timeToMove = 1.7f;
                        speed = fastSpeed;
                        speedTransition = false;
                    }                     
                } 

                t += Time.deltaTime / timeToMove;
                // At speed 14 and 60 fps each step is about 0.23 units; MoveTowards never passes
                // the target.
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
            }
        }
    }
}
