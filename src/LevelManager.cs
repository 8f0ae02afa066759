/*
 * Runs the menu and the session. At start it collects the "NewUI" objects, finds the achievements,
 * leaderboard and how-to panels and hides them, and counts one more life lived. Public methods
 * open and close those panels. StartGame sets startGame on the spawner, score, player and sky,
 * then hides the menu UI. Achievements are saved before a scene load, on quit, and on pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelManager : MonoBehaviour {
    public GameObject[] uiElements;
    public GameObject achievements;
    public GameObject leaderboardz;
    public GameObject howTo;
    public bool loginSuccessful;
    private bool saved = true;

    // Start is called before the first frame update
    void Start() {
        // FindWithTag finds only active objects, so these panels must be active when the scene
        // loads for Start to find them before hiding them.
        uiElements = GameObject.FindGameObjectsWithTag("NewUI");
        achievements = GameObject.FindWithTag("Achievements");
        achievements.SetActive(false);
        leaderboardz = GameObject.FindWithTag("Leaderboard");
        leaderboardz.SetActive(false);
        howTo = GameObject.FindWithTag("HowToPlay");
        howTo.SetActive(false);
        // Incremented each time this scene's LevelManager starts, including every reload.
        AllAchievements.control.livesLived += 1;
    }

    // Update is called once per frame
    void Update() {
        // Runs every frame but unlocks THANK YOU only once, because the flag is checked first.
        if (!AllAchievements.control.thankYou) {
            AllAchievements.control.thankYou = true; AllAchievements.control.popUp = true; AllAchievements.control.AchievementUnlocked("THANK YOU");
        }
    }

    public void LoadLevel(string name) {
        // Saving comes first because loading a scene destroys this object.
        AllAchievements.control.Save();
        SceneManager.LoadScene(name);
    }

    public void StartGame() {
        GameObject.FindWithTag("Spawn").GetComponent<SpawnManager>().startGame = true;
        GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>().startGame = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().startGame = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().startGame = true;
        GetComponent<SkyChanger>().startGame = true;

        foreach (GameObject ui in uiElements) {
            ui.SetActive(false);
        }
    }

    public void OpenAchievements() {
        achievements.SetActive(true);
        AllAchievements.control.setAchievementObject = true;
    }

    public void CloseAchievements() {
        achievements.SetActive(false);
    }

    public void ShowLeaderboard() {
        leaderboardz.SetActive(true);
    }

    public void CloseLeaderboard() {
        leaderboardz.SetActive(false);
    }

    public void OpenHowTo() {
        howTo.SetActive(true);
    }

    public void CloseHowTo() {
        howTo.SetActive(false);
    }

    private void AuthenticateUser() {
    }

    private void OnApplicationQuit() {
        AllAchievements.control.Save();
    }

    /// <summary>
    /// saved starts true, so the first pause does not save. Resuming clears it, and the next pause
    /// saves once: pause (no save), resume, pause (save).
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && !saved) {
            AllAchievements.control.Save();
            saved = true;
        }

        if (!pauseStatus && saved) {
            saved = false;
        }
    }
}
