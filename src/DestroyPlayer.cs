/*
 * Handles the player colliding with this object. A "Bomb"-tagged object triggers the explosion
 * sound and destroys the player unless the player is dancing; any other object always destroys the
 * player. Each outcome unlocks achievements through AllAchievements.control, checking the flag
 * first so each one unlocks once. Sounds are requested by setting TriggerSound flags, not by
 * playing them directly.
 */
using UnityEngine;

public class DestroyPlayer : MonoBehaviour {
    private GameObject player;

    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update() {

    }

    private void OnCollisionEnter(Collision other) {
        // Only the "Player" object found at start counts; other collisions are ignored.
        if (other.gameObject == player) {
            if (this.gameObject.tag == "Bomb") {
                GameObject.FindWithTag("ExplosionSound").GetComponent<TriggerSound>().playSound = true;
                // A dancing player survives the bomb and earns POOR BOMB instead.
                if (player.GetComponent<PlayerCollision>().dance == false) {
                    Destroy(player);
                    GameObject.FindWithTag("ExplosionSound").GetComponent<TriggerSound>().playSound2 = true;

                    if (!AllAchievements.control.oops) { AllAchievements.control.oops = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("OOPS"); }
                    // Destroy takes effect at the end of the frame, so the player's components can
                    // still be read here after the Destroy call above.
                    if (player.GetComponent<PlayerCollision>().mirror == true && !AllAchievements.control.whichWayIsLeft) {
                        AllAchievements.control.whichWayIsLeft = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("WHICH WAY IS LEFT?");
                    }
                }

                else {
                    if (!AllAchievements.control.poorBomb) { AllAchievements.control.poorBomb = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("POOR BOMB"); }
                }
            }

            else {
                // Any non-bomb object is fatal; SHARK ATTACK always applies, and FISH FOOD and
                // WHICH WAY IS LEFT? also unlock if the player is small or mirrored.
                if (!AllAchievements.control.sharkAttack) { AllAchievements.control.sharkAttack = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("SHARK ATTACK"); }
                if (player.GetComponent<PlayerCollision>().small == true && !AllAchievements.control.fishFood) {
                    AllAchievements.control.fishFood = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("FISH FOOD");
                }
                if (player.GetComponent<PlayerCollision>().mirror == true && !AllAchievements.control.whichWayIsLeft) {
                    AllAchievements.control.whichWayIsLeft = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("WHICH WAY IS LEFT?");
                }

                // This object's own sound plays along with the second explosion sound, and only
                // then is the player destroyed.
                GetComponent<TriggerSound>().playSound = true;
                GameObject.FindWithTag("ExplosionSound").GetComponent<TriggerSound>().playSound2 = true;
                Destroy(player);             
            }
        }
    }
}
