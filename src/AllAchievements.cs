/*
 * Keeps the player's forty achievement flags, high score and life count in one object that
 * survives scene loads, and saves them as JSON to a file under the persistent data path. The first
 * instance reads that file back when it wakes. Each frame it checks the life count for the one
 * achievement it awards itself. It then marks the matching entries of an on-screen list as
 * unlocked, pairing each flag with a list child by position. AchievementUnlocked shows a
 * notification only when popUp was set true just before the call.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AllAchievements : MonoBehaviour
{
	// SINGLETON ++++++++++++++++++++++++++++++++++
	public static AllAchievements control;

	/// <summary>
	/// Parent whose children are the achievement entries. PopulateAchievements reads children 0 to
	/// 39 in the flags' declaration order, so the list must keep that order and hold at least forty
	/// children.
	/// </summary>
	Transform achievementList;

	// ACHIEVEMENTS
	public bool justStartingOut;
		// First Time Playing
		// Hit First Belt
	public bool warmingUp;
		// Getting Better
		// Hit First 10 Belts
	public bool gotTheHangOfIt;
		// Killing It
		// Hit First 20 Belts
	public bool hittingAGroove;
		// Score over 50
	public bool prettyGood;
		// Score over 75
	public bool impressive;
		// Score over 100
	public bool amazing;
		// Score over 150
	public bool unbelievable;
		// Score over 200
	public bool millionaire;
		// "OOPS!"
		// Fall into lava
	public bool oops;
		// Fall off bridge (first time)
	public bool sharkAttack;
		// Chose wrong path (5)
	public bool whichWayIsLeft;
		// Collected $10
	public bool chumpChange;
		// Fell off bridge (10)
	public bool downTheDrain;
		// Hit more than 10 blocks
	public bool ruleBreaker;
		// $100 Loser
	public bool bigLoser;
		// Fell in Lava (10)
	public bool fishFood;
		// Dance through lava
	public bool getFunky;
		// Dancing Under the Laser
	public bool backUpDancers;
		// Dancing Above the Shark
	public bool sharkCharmer;
		// Get bombed (first time)
	public bool poorBomb;
		// Get bombed (5)
	public bool damageControl;
		// Get bombed (25)
	public bool capitalize;
		// See every skybox
	public bool scenic;
		// Go left (first time)
	public bool traveler;
		// Reach end of left path
	public bool longRoad;
		// Play every part level (incl. repeats)
	public bool astronaut;
		// Use Dance Button
	public bool hesitant;
		// Replay every level (uncollected)
	public bool improvement;
		// Hit every block
	public bool shakeItOff;
		// Get 100% accuracy (20 blocks minimum)
		// Hit last block
	public bool concentrate;
		// Play for 5 minutes
	public bool keepGoing;
		// Get to song end
	public bool survivor;
		// Collect a lolly
	public bool delicious;
		// Collect 10 lollies
	public bool gluttonous;
		// Collect top row
	public bool insatiable;
		// Choose a cinnamon roll's location
	public bool favoriteColor;
		// Die 100 times
	public bool dedication;
		// Reach 20 in-game achievements
	public bool medalist;
		// Beat the whole game
	public bool thankYou;

	// Achievement Popups
	public bool setAchievementObject;
	/// <summary>
	/// Prefab cloned for each notification. It needs a Text component among its children, which
	/// receives the achievement name.
	/// </summary>
	public GameObject achievementNotification;
	/// <summary>
	/// One-shot gate for AchievementUnlocked: a call shows a notification only while this is true,
	/// and showing one sets it back to false, so callers set it immediately before each call.
	/// </summary>
	public bool popUp;

	// Player Data
	public int highScore = -10000000;
	/// <summary>
	/// Count of lives played; reaching 100 sets dedication in Update.
	/// </summary>
	public int livesLived;
	
	void Awake ()
	{
		// The first instance becomes control, survives scene loads and loads the save file, so
		// saved flags are in place before this object's Start or Update runs.
		if (control == null) {
			DontDestroyOnLoad (gameObject);
			control = this;
			Load ();
		} else if(control != this){
			// A later copy, for example from reloading a scene that contains this object, destroys
			// itself, so control and its data stay single.
			Destroy (gameObject);
		}
	}

	// Use this for initialization
	void Start () {

		// Walks from the object tagged "Achievements" to child 0 of its child 0. FindWithTag
		// returns null when no object has the tag, and reading .transform from that throws, so the
		// starting scene must contain it.
		achievementList = GameObject.FindWithTag ("Achievements").transform.GetChild (0).GetChild (0);

		PopulateAchievements ();
	}
	
	// Update is called once per frame
	void Update () {

		// Based on Collected Data Above        ---------------------------
		if (!dedication && livesLived >= 100)
		{
			// The !dedication guard makes this fire once: livesLived going from 99 to 100 sets the
			// flag, and later frames skip the block even as the count keeps rising.
			dedication = true;
			// popUp is set right before the call so AchievementUnlocked actually shows the
			// "DEDICATION" notification.
			popUp = true;
			AchievementUnlocked ("DEDICATION");
		}

		// After a scene change, the persistent object still holds the old list reference. Setting
		// this flag true (nothing in this class does) makes the next Update find the list again in
		// the current scene. The flag is then cleared so the lookup runs once.
		if (setAchievementObject) {
			achievementList = GameObject.FindWithTag ("Achievements").transform.GetChild (0).GetChild (0);
			setAchievementObject = false;
		}

		// Runs every frame, so flags set anywhere appear in the list without a refresh call. A
		// destroyed list compares equal to null under Unity's overloaded check and is skipped.
		if (achievementList != null)
		{
			PopulateAchievements ();
		}

	}

	// Unlocking Achievments        
	void PopulateAchievements()
	{

		// Entries are only ever set to unlocked, never back, so clearing a flag at runtime leaves
		// its entry marked unlocked.
		if (justStartingOut) {
			achievementList.GetChild (0).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (warmingUp) {
			achievementList.GetChild (1).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (gotTheHangOfIt) {
			achievementList.GetChild (2).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (hittingAGroove) {
			achievementList.GetChild (3).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (prettyGood) {
			achievementList.GetChild (4).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (impressive) {
			achievementList.GetChild (5).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (amazing) {
			achievementList.GetChild (6).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (unbelievable) {
			achievementList.GetChild (7).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (millionaire) {
			achievementList.GetChild (8).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (oops) {
			achievementList.GetChild (9).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (sharkAttack) {
			achievementList.GetChild (10).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (whichWayIsLeft) {
			achievementList.GetChild (11).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (chumpChange) {
			achievementList.GetChild (12).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (downTheDrain) {
			achievementList.GetChild (13).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (ruleBreaker) {
			achievementList.GetChild (14).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (bigLoser) {
			achievementList.GetChild (15).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (fishFood) {
			achievementList.GetChild (16).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (getFunky) {
			achievementList.GetChild (17).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (backUpDancers) {
			achievementList.GetChild (18).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (sharkCharmer) {
			achievementList.GetChild (19).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (poorBomb) {
			achievementList.GetChild (20).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (damageControl) {
			achievementList.GetChild (21).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (capitalize) {
			achievementList.GetChild (22).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (scenic) {
			achievementList.GetChild (23).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (traveler) {
			achievementList.GetChild (24).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (longRoad) {
			achievementList.GetChild (25).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (astronaut) {
			achievementList.GetChild (26).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (hesitant) {
			achievementList.GetChild (27).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (improvement) {
			achievementList.GetChild (28).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (shakeItOff) {
			achievementList.GetChild (29).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (concentrate) {
			achievementList.GetChild (30).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (keepGoing) {
			achievementList.GetChild (31).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (survivor) {
			achievementList.GetChild (32).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (delicious) {
			achievementList.GetChild (33).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (gluttonous) {
			achievementList.GetChild (34).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (insatiable) {
			achievementList.GetChild (35).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (favoriteColor) {
			achievementList.GetChild (36).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (dedication) {
			achievementList.GetChild (37).GetComponent<UnlockingText> ().unlocked = true;
		}

		if (medalist) {
			achievementList.GetChild (38).GetComponent<UnlockingText> ().unlocked = true;
		}

		// thankYou is the fortieth flag and uses child 39. Adding an achievement means a child at
		// the matching position here plus a field in Save, Load and PlayerData.
		if (thankYou) {
			achievementList.GetChild (39).GetComponent<UnlockingText> ().unlocked = true;
		}
	}
	// ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP ACHIEVEMENT UNLOCKED POP UP 
	public void AchievementUnlocked(string name)
	{
		if (popUp) {
			// The spawn position is overwritten below once the clone is parented, so only the
			// identity rotation matters here.
			GameObject go = Instantiate (achievementNotification, new Vector3 (0f, -162f, 0f), Quaternion.Euler (0f, 0f, 0f));
			go.name = "Achievement Notification";


			Text text = go.GetComponentInChildren<Text> ();
			text.text = name;

			// Parents the clone under the object tagged "Screen". The next line then sets its
			// position from screen-pixel values: on a 1920 by 1080 screen it lands at (960, 216),
			// centered and one fifth of the height up from the bottom.
			go.transform.parent = GameObject.FindWithTag ("Screen").transform;
			go.transform.position = new Vector3(Screen.width/2f, Screen.height/5f, 0f);

			// Clearing the gate means a second call does nothing unless popUp is set again first.
			popUp = false;

		}
	}

	// Saving
	public void Save()
	{
		// File.Create overwrites any earlier save, so the file holds only the latest snapshot.
		FileStream file = File.Create (Application.persistentDataPath + "/playerInfo.dat");

		// Copied field by field. Names must match between here, Load and PlayerData for a value to
		// round-trip.
		PlayerData data = new PlayerData ();

		data.justStartingOut = justStartingOut;
		data.warmingUp = warmingUp;
		data.gotTheHangOfIt = gotTheHangOfIt;
		data.hittingAGroove = hittingAGroove;
		data.prettyGood = prettyGood;
		data.impressive = impressive;
		data.amazing = amazing;
		data.unbelievable = unbelievable;
		data.millionaire = millionaire;
		data.oops = oops;
		data.sharkAttack = sharkAttack;
		data.whichWayIsLeft = whichWayIsLeft;
		data.chumpChange = chumpChange;
		data.downTheDrain = downTheDrain;
		data.ruleBreaker = ruleBreaker;
		data.bigLoser = bigLoser;
		data.fishFood = fishFood;
		data.getFunky = getFunky;
		data.backUpDancers = backUpDancers;
		data.sharkCharmer = sharkCharmer;
		data.poorBomb = poorBomb;
		data.damageControl = damageControl;
		data.capitalize = capitalize;
		data.scenic = scenic;
		data.traveler = traveler;
		data.longRoad = longRoad;
		data.astronaut = astronaut;
		data.hesitant = hesitant;
		data.improvement = improvement;
		data.shakeItOff = shakeItOff;
		data.concentrate = concentrate;
		data.keepGoing = keepGoing;
		data.survivor = survivor;
		data.delicious = delicious;
		data.gluttonous = gluttonous;
		data.insatiable = insatiable;
		data.favoriteColor = favoriteColor;
		data.dedication = dedication;
		data.medalist = medalist;
		data.thankYou = thankYou;
		data.highScore = highScore;
		data.livesLived = livesLived;

		StreamWriter writer = new StreamWriter (file);
		// The whole snapshot is written as one JSON object. Close also closes the FileStream
		// underneath.
		writer.Write (JsonUtility.ToJson (data));
		writer.Close ();
	}

	// Retrieving Data
	public void Load()
	{
		// With no file, as on a first run, every flag stays false, livesLived stays 0 and
		// highScore keeps its starting -10000000.
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) {
			FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);

			StreamReader reader = new StreamReader (file);
			string json = reader.ReadToEnd ();
			reader.Close ();

			PlayerData data = null;
			try {
				// Malformed JSON throws ArgumentException, which is caught here so a damaged file
				// leaves the current values in place instead of aborting Awake.
				data = JsonUtility.FromJson<PlayerData> (json);
			} catch (System.ArgumentException) {
				data = null;
			}

			// Returns before any assignment, so the fields are never half overwritten from
			// unusable data.
			if (data == null) {
				return;
			}

			// A field absent from the JSON keeps PlayerData's default, false or 0, and that
			// default is copied over the current value.
			justStartingOut = data.justStartingOut;
			warmingUp = data.warmingUp;
			gotTheHangOfIt = data.gotTheHangOfIt;
			hittingAGroove = data.hittingAGroove;
			prettyGood = data.prettyGood;
			impressive = data.impressive;
			amazing = data.amazing;
			unbelievable = data.unbelievable;
			millionaire = data.millionaire;
			oops = data.oops;
			sharkAttack = data.sharkAttack;
			whichWayIsLeft = data.whichWayIsLeft;
			chumpChange = data.chumpChange;
			downTheDrain = data.downTheDrain;
			ruleBreaker = data.ruleBreaker;
			bigLoser = data.bigLoser;
			fishFood = data.fishFood;
			getFunky = data.getFunky;
			backUpDancers = data.backUpDancers;
			sharkCharmer = data.sharkCharmer;
			poorBomb = data.poorBomb;
			damageControl = data.damageControl;
			capitalize = data.capitalize;
			scenic = data.scenic;
			traveler = data.traveler;
			longRoad = data.longRoad;
			astronaut = data.astronaut;
			hesitant = data.hesitant;
			improvement = data.improvement;
			shakeItOff = data.shakeItOff;
			concentrate = data.concentrate;
			keepGoing = data.keepGoing;
			survivor = data.survivor;
			delicious = data.delicious;
			gluttonous = data.gluttonous;
			insatiable = data.insatiable;
			favoriteColor = data.favoriteColor;
			dedication = data.dedication;
			medalist = data.medalist;
			thankYou = data.thankYou;
			// A saved high score replaces the -10000000 starting value.
			highScore = data.highScore;
			livesLived = data.livesLived;
		}
	}
}

/// <summary>
/// Serializable container mirroring the saved fields of AllAchievements. JsonUtility needs the
/// Serializable attribute and public fields, and the JSON keys are these field names, so renaming
/// one makes older save files load it as its default.
/// </summary>
[System.Serializable]
class PlayerData
{
	public bool justStartingOut;
	public bool warmingUp;
	public bool gotTheHangOfIt;
	public bool hittingAGroove;
	public bool prettyGood;
	public bool impressive;
	public bool amazing;
	public bool unbelievable;
	public bool millionaire;
	public bool oops;
	public bool sharkAttack;
	public bool whichWayIsLeft;
	public bool chumpChange;
	public bool downTheDrain;
	public bool ruleBreaker;
	public bool bigLoser;
	public bool fishFood;
	public bool getFunky;
	public bool backUpDancers;
	public bool sharkCharmer;
	public bool poorBomb;
	public bool damageControl;
	public bool capitalize;
	public bool scenic;
	public bool traveler;
	public bool longRoad;
	public bool astronaut;
	public bool hesitant;
	public bool improvement;
	public bool shakeItOff;
	public bool concentrate;
	public bool keepGoing;
	public bool survivor;
	public bool delicious;
	public bool gluttonous;
	public bool insatiable;
	public bool favoriteColor;
	public bool dedication;
	public bool medalist;
	public bool thankYou;
	public int highScore;
	public int livesLived;

}
