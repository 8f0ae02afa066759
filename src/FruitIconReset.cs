/*
 * Tracks fruit collected per lane on an icon panel whose five children are lanes, each holding
 * three icons. Each frame it reads the "Player" object's PlayerCollision: when sameColor is set,
 * it takes the lane name from fruit and clears both fields, and ShowNextFruit turns on the next
 * hidden icon in that lane. Showing a lane's third icon marks the lane full. When all five lanes
 * are full, every icon is hidden, the score gains 25000, a sound flag is set, the completion count
 * drives three achievements, and the full flags reset. Nothing happens once no "Player"-tagged
 * object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class FruitIconReset : MonoBehaviour {
    /// <summary>
    /// Set by ShowNextFruit when a lane's third icon is shown, and cleared together after the
    /// all-lanes bonus.
    /// </summary>
    public bool lane1Full; public bool lane2Full; public bool lane3Full; public bool lane4Full; public bool lane5Full;
    public bool fruitGathered;
    public string lane;
    /// <summary>
    /// Number of times all five lanes have been completed during this object's life; values 1, 2
    /// and 3 unlock the three achievements.
    /// </summary>
    private int count;

    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (GameObject.FindWithTag("Player") != null) {
            // This check runs before the current frame's fruit is handled, so a fifth lane filled
            // in frame N pays out in frame N+1.
            if (lane1Full && lane2Full && lane3Full && lane4Full && lane5Full) {
                // Hides all 15 icons (5 lanes × 3) so the next round starts empty.
                transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(4).transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().score += 25000;
                GetComponent<TriggerSound>().playSound2 = true;

                count += 1;
                // Each achievement needs both the exact count and its flag still unset, so a
                // fourth completion unlocks nothing new.
                if (!AllAchievements.control.delicious && count == 1) {
                    AllAchievements.control.delicious = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("DELICIOUS");
                }
                if (!AllAchievements.control.gluttonous && count == 2) {
                    AllAchievements.control.gluttonous = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("GLUTTONOUS");
                }
                if (!AllAchievements.control.insatiable && count == 3) {
                    AllAchievements.control.insatiable = true;
                    AllAchievements.control.popUp = true;
                    AllAchievements.control.AchievementUnlocked("INSATIABLE");
                }

                lane1Full = false; lane2Full = false; lane3Full = false; lane4Full = false; lane5Full = false;
            }

            // sameColor is reset right after it is read, so each collected fruit is counted once;
            // the lane name is kept in a field for the step below.
            if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().sameColor) {
                lane = GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().fruit;
                fruitGathered = true;
                GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().sameColor = false;
            }

            if (fruitGathered) {
                ShowNextFruit(lane);
                // Clearing fruit means a stale lane name cannot be reused for the next fruit.
                GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().fruit = string.Empty;
                fruitGathered = false;
            }
        }
    }

    /// <summary>
    /// Maps "Lane1" to "Lane5" to child indices 0 to 4 and turns on that lane's first inactive icon
    /// in order 0, 1, 2; a full lane or any other string changes nothing. For example, "Lane3" with
    /// icons 0 and 1 already on activates child 2 of lane 3, sets lane3Full and requests a sound.
    /// </summary>
    private void ShowNextFruit(string fruit) {
        // LANE 1 // ///////////////////////////////
        if (fruit == "Lane1" && !lane1Full) {
            // The else-if chain makes sure only one icon turns on per call.
            if (!transform.GetChild(0).transform.GetChild(0).gameObject.activeSelf) {
                transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            } else if (!transform.GetChild(0).transform.GetChild(1).gameObject.activeSelf) {
                transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            } else if (!transform.GetChild(0).transform.GetChild(2).gameObject.activeSelf) {
                transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
                lane1Full = true;
                // The sound flag is set only when a lane is completed, not for each icon.
                GetComponent<TriggerSound>().playSound = true;
            }
        }

        // LANE 2 // ///////////////////////////////
        if (fruit == "Lane2" && !lane2Full) {
            if (!transform.GetChild(1).transform.GetChild(0).gameObject.activeSelf) {
                transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(1).transform.GetChild(1).gameObject.activeSelf) {
                transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(1).transform.GetChild(2).gameObject.activeSelf) {
                transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(true);
                lane2Full = true;
                GetComponent<TriggerSound>().playSound = true;
            }
        }

        // LANE 3 // ///////////////////////////////
        if (fruit == "Lane3" && !lane3Full) {
            if (!transform.GetChild(2).transform.GetChild(0).gameObject.activeSelf) {
                transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(2).transform.GetChild(1).gameObject.activeSelf) {
                transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(2).transform.GetChild(2).gameObject.activeSelf) {
                transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);
                lane3Full = true;
                GetComponent<TriggerSound>().playSound = true;
            }
        }

        // LANE 4 // ///////////////////////////////
        if (fruit == "Lane4" && !lane4Full) {
            if (!transform.GetChild(3).transform.GetChild(0).gameObject.activeSelf) {
                transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(3).transform.GetChild(1).gameObject.activeSelf) {
                transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(3).transform.GetChild(2).gameObject.activeSelf) {
                transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(true);
                lane4Full = true;
                GetComponent<TriggerSound>().playSound = true;
            }
        }

        // LANE 5 // ///////////////////////////////
        if (fruit == "Lane5" && !lane5Full) {
            if (!transform.GetChild(4).transform.GetChild(0).gameObject.activeSelf) {
                transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(4).transform.GetChild(1).gameObject.activeSelf) {
                transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (!transform.GetChild(4).transform.GetChild(2).gameObject.activeSelf) {
                transform.GetChild(4).transform.GetChild(2).gameObject.SetActive(true);
                lane5Full = true;
                GetComponent<TriggerSound>().playSound = true;
            }
        }

    }
}
