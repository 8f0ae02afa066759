/*
 * Drives each gameplay and menu job end to end through Play, which seeds the random generator with
 * 1, builds a fresh Host over its own temporary save folder and sends it player commands such as
 * start, left, tap, wait and click. Run returns a status line of bar-separated fields (lane,
 * colour, power, popups, music, sounds and more) that the asserts search. Other asserts read
 * objects found by tag or name straight from the scene. The tests share static state
 * (AllAchievements.control, MusicControl.control, Engine), which is why Play's assembly attribute
 * turns off parallel runs.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Leguar.DotMatrix;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.ShootingGallery;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One short test a job, through the host example as a player drives it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Building Play alone opens the menu: it counts the first life, queues the THANK YOU pop-up
    /// and leaves the three panels absent while NewUI objects show.
    /// </summary>
    [Fact]
    public void MenuHidesPanelsCountsALifeAndStartBeginsPlay()
    {
        Play play = new Play();
        Assert.Contains("popups THANK YOU", play.host.Status());
        Assert.Equal(1, AllAchievements.control.livesLived);
        Assert.Null(GameObject.FindWithTag("Achievements"));
        Assert.Null(GameObject.FindWithTag("Leaderboard"));
        Assert.Null(GameObject.FindWithTag("HowToPlay"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("NewUI"));

        // Each of the five scripts holds its own startGame flag, so all five are checked after one
        // start press.
        play.Run("start");
        Assert.Empty(GameObject.FindGameObjectsWithTag("NewUI"));
        Assert.True(Play.Spawner.startGame && Play.Score.startGame && Play.Player.startGame);
        Assert.True(Play.PlayerObject.GetComponent<PlayerMovement>().startGame && Play.Get<SkyChanger>("LevelManager").startGame);
    }

    /// <summary>
    /// The player starts in lane 3, and lane depth is (lane − 1) × 2.185, so lane 2 sits at z 2.185
    /// and lane 5 at 8.74.
    /// </summary>
    [Fact]
    public void ArrowsAndTapsMoveThePlayerBetweenLanes()
    {
        Play play = new Play();
        // Start switches the spawner off, so no item reaches the player while it moves.
        play.Start();
        Assert.Contains("lane 2", play.Run("left"));
        play.Run("wait 10");
        Assert.Equal(2.185f, Play.PlayerObject.transform.position.z, 3);
        // A tap at x 1500 moves one lane right, back to lane 3; once settled, the colour reads 3
        // and both hapToSad and the Animator's ZPos integer are 1.
        Assert.Contains("lane 3", play.Run("tap 1500"));
        Assert.Contains("lane 3 colour 3", play.Run("wait 10"));
        Assert.Equal(1, Play.PlayerObject.GetComponent<PlayerMovement>().hapToSad);
        Assert.Equal(1, Play.PlayerObject.GetComponent<Animator>().GetInteger("ZPos"));
        // A tap at x 100 sets hapToSad and ZPos back to 0; the lane is not checked here.
        play.Run("tap 100");
        play.Run("wait 10");
        Assert.Equal(0, Play.PlayerObject.GetComponent<PlayerMovement>().hapToSad);
        Assert.Equal(0, Play.PlayerObject.GetComponent<Animator>().GetInteger("ZPos"));
    }

    [Fact]
    public void TheSpawnerSendsBombsFruitAndSharksIntoLanes()
    {
        Play play = new Play();
        play.Start(spawning: true);
        bool shark = false;
        // Runs at most 960 frames with the spawner on until a SharkTravel exists. Each frame every
        // bomb is destroyed so that the player survives, after its name has been checked to be
        // Bomb 1 to Bomb 5.
        for (int frame = 0; frame < 960 && !shark; frame++)
        {
            play.host.Frames(1);
            foreach (GameObject bomb in GameObject.FindGameObjectsWithTag("Bomb"))
            {
                Assert.Matches("^Bomb [1-5]$", bomb.name);
                Object.Destroy(bomb);
            }
            shark = Object.FindObjectsOfType(typeof(SharkTravel)).Length > 0;
        }
        Assert.True(shark);
        Assert.NotNull(Play.PlayerObject);
        GameObject[] fruit = GameObject.FindGameObjectsWithTag("ColorOrb");
        Assert.NotEmpty(fruit);
        // Each fruit must sit exactly on one of the five lane depths, compared with no tolerance,
        // and be named for its lane or be a Super Fruit.
        foreach (GameObject orb in fruit)
        {
            Assert.Matches("^(Color Orb [1-5]|Super Fruit)$", orb.name);
            Assert.Contains(orb.transform.position.z, new[] { 0f, 2.185f, 4.37f, 6.555f, 8.74f });
        }
    }

    [Fact]
    public void ItemsTravelDownTheirLaneAndAreRemovedBehindThePlayer()
    {
        Play play = new Play();
        play.Start();
        // Both items are placed at x -9.25, y 9: the bomb in lane 1 (z 0) and the orb in lane 5 (z
        // 8.74).
        GameObject bomb = play.Place(Play.Spawner.bomb, new Vector3(-9.25f, 9f, 0f));
        GameObject orb = play.Place(Play.Spawner.colorOrb, new Vector3(-9.25f, 9f, 8.74f));
        // Within 60 frames both fall below y 6. Over the next 10 frames both move toward larger x,
        // and the bomb keeps its lane depth of 0.
        play.Run("wait 60");
        Assert.True(bomb.transform.position.y < 6f && orb.transform.position.y < 6f);
        float bombX = bomb.transform.position.x, orbX = orb.transform.position.x;
        play.Run("wait 10");
        Assert.True(bomb.transform.position.x > bombX && orb.transform.position.x > orbX);
        Assert.Equal(0f, bomb.transform.position.z);
        // With no power-up, Lane1's Animator runs at speed 16.5.
        Assert.Equal(16.5f, Play.Get<Animator>("Lane1").speed);
        // After 190 frames in all, both items compare equal to null, which the == operator on
        // UnityEngine.Object gives for a destroyed object. The player must still exist.
        play.Run("wait 120");
        Assert.True(bomb == null && orb == null);
        Assert.NotNull(Play.PlayerObject);
    }

    [Fact]
    public void FruitRecoloursThePlayerScoresAndFillsTheLaneBar()
    {
        Play play = new Play();
        play.Start();
        // One lane-2 fruit recolours the player and the player texture to 2 and brings the score
        // into 190 to 202.
        play.Fruit(2);
        Assert.Contains("colour 2", play.Run("wait 1"));
        Assert.Equal(2, Play.Get<TextureScroll>("PlayerTex").playerNum);
        Assert.InRange(Play.Score.score, 190f, 202f);
        // Fruit Icons has one child per lane, so child 1 is lane 2. Its first icon stays hidden
        // after one fruit and shows after the second, while the second icon stays hidden.
        Transform lane2 = GameObject.Find("Fruit Icons").transform.GetChild(1);
        Assert.False(lane2.GetChild(0).gameObject.activeSelf);
        play.Fruit(2);
        play.Run("wait 1");
        Assert.True(lane2.GetChild(0).gameObject.activeSelf);
        Assert.False(lane2.GetChild(1).gameObject.activeSelf);
        // The shown icon's green channel must be 222/255, about 0.871, to three decimals.
        Color tint = lane2.GetChild(0).GetComponent<SpriteRenderer>().color;
        Assert.Equal(222f / 255f, tint.g, 3);
    }

    [Fact]
    public void APowerFruitRollsAnEffectThatShowsAndEndsAfterTenSeconds()
    {
        Play play = new Play();
        play.Start();
        // A power fruit sets powerUp and exactly one of four effects, each reported under its own
        // status label.
        play.Fruit(3, power: true);
        string status = play.Run("wait 1");
        PlayerCollision player = Play.Player;
        Assert.True(player.powerUp);
        Assert.True(player.laneSpeed || player.laneSlow || player.mirror || player.small);
        Assert.Matches("power (SLOW|\\+\\+ ITEMS|MIRROR MODE|SHRINK) ", status);
        // Mirror and shrink each have their own clock. Otherwise the first set lane flag from one
        // to four picks Clock1 to Clock4, and Clock5 is the fallback.
        string clock = player.mirror ? "ClockMirror" : player.small ? "ClockSmall" : player.one ? "Clock1" : player.two ? "Clock2" : player.three ? "Clock3" : player.four ? "Clock4" : "Clock5";
        Assert.NotNull(GameObject.FindWithTag(clock));
        // By 611 frames after the fruit the effect has ended: every flag is clear, the status
        // shows power - and the clock object is gone.
        Assert.Contains("power -", play.Run("wait 610"));
        Assert.False(player.powerUp || player.laneSpeed || player.laneSlow || player.mirror || player.small);
        Assert.Null(GameObject.FindWithTag(clock));
        // Single also checks that only one PowerupText exists; a new power fruit resets its target
        // alpha to 1.
        play.Fruit(3, power: true);
        Assert.Equal(1f, Object.FindObjectsOfType(typeof(PowerupText)).Cast<PowerupText>().Single().text.targetAlpha);
    }

    [Fact]
    public void ThreeSuperFruitCycleThePaletteAndStartTheDance()
    {
        Play play = new Play();
        play.Start();
        // The first super fruit switches the palette to warm and scores about 2200 (2195 to 2210);
        // the second switches it to pastel.
        play.Fruit(1, super: true);
        Assert.Contains("palette warm", play.Run("wait 1"));
        Assert.InRange(Play.Score.score, 2195f, 2210f);
        play.Fruit(1, super: true);
        Assert.Contains("palette pastel", play.Run("wait 1"));
        // The shark is placed at y 6 in lane 1 before the third super fruit. The dance that this
        // fruit starts lifts it to y 8.8 and unlocks SHARK CHARMER along with GET FUNKY.
        GameObject shark = play.Place(Play.Spawner.shark, new Vector3(-9f, 6f, 0f));
        play.Fruit(1, super: true);
        string status = play.Run("wait 1");
        Assert.Contains("dancing", status);
        Assert.Contains("music funk", status);
        Assert.Contains("GET FUNKY", status);
        Assert.Contains("SHARK CHARMER", status);
        Assert.Equal(8.8f, shark.transform.position.y, 3);
        Assert.True(Play.PlayerObject.GetComponent<Animator>().GetBool("funk"));
        // The current funk material is held so the test can show that 30 frames later, once DANCE!
        // has been said, MaterialManager.funk is a different instance.
        Material funk = Play.Materials.funk;
        Assert.Contains("side \"DANCE!\"", play.Run("wait 30"));
        Assert.True(play.host.sideboard.IsIdle);
        Assert.NotSame(funk, Play.Materials.funk);

        // The player's material is held before a bomb hits during the dance. It then compares
        // equal to null, so it was destroyed. The dance goes on, POOR BOMB unlocks, the bomb's
        // blow flag is set, and a frame later its Animator's dead bool is set.
        Material copy = Play.Get<Renderer>("PlayerTex").sharedMaterial;
        GameObject bomb = play.Place(Play.Spawner.bomb);
        status = play.Run("wait 1");
        Assert.True(copy == null);
        Assert.Contains("POOR BOMB", status);
        Assert.Contains("dancing", status);
        Assert.True(bomb.GetComponent<Travel>().blow);
        play.Run("wait 1");
        Assert.True(bomb.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void ScoreFollowsLaneAndColourAndAFullMeterStartsABurst()
    {
        Play play = new Play();
        play.Start();
        float before = Play.Score.score;
        // Ten frames of ordinary play add 6 points, 0.6 a frame, checked to two decimals.
        Assert.Contains("board \"Score: ", play.Run("wait 10"));
        Assert.Equal(before + 6f, Play.Score.score, 2);
        // A meter just under 1 fills within two frames, starting burst with its music, horn sound
        // and Burst Timer text.
        Play.Score.burstMeter = 0.9999f;
        string status = play.Run("wait 2");
        Assert.Contains("BURST!", status);
        Assert.Contains("music burst", status);
        Assert.Contains("burst horn", status);
        Assert.Equal("BURST!!!", GameObject.Find("Burst Timer").GetComponentInChildren<Text>().text);
        Assert.True(GameObject.Find("Burst Text").transform.GetChild(0).gameObject.activeSelf);
        before = Play.Score.score;
        // During burst, ten frames add 60 points, ten times the ordinary 6.
        play.Run("wait 10");
        Assert.Equal(before + 60f, Play.Score.score, 1);
        Assert.StartsWith("Score: \n", play.host.scoreBoard.text);
        // The board reads "Score: " plus a newline, 8 characters that Substring(8) skips, then a
        // whole number that may trail the live score by up to 7.
        Assert.InRange(int.Parse(play.host.scoreBoard.text.Substring(8)), Play.Score.score - 7f, Play.Score.score);
        Assert.NotEqual("", play.host.sideboard.text);
    }

    [Fact]
    public void ABombDestroysThePlayerAndRestartCountsALife()
    {
        Play play = new Play();
        play.Start();
        // With no position given, Place puts the bomb on the player.
        play.Place(Play.Spawner.bomb);
        string status = play.Run("wait 2");
        Assert.Contains("dead", status);
        Assert.Contains("OOPS", status);
        Assert.Contains("RESTART", status);
        Assert.Contains("explosion", status);
        Assert.True(Play.Get<CameraFlip>("MainCamera").deathCam);
        // The Score Screen's position is kept to show that its x changes within 60 frames. By then
        // the Tomb's y must round to 6 (precision 0), and the high score equals the rounded final
        // score.
        Vector3 screen = GameObject.Find("Score Screen").transform.position;
        play.Run("wait 60");
        Assert.Equal(5.95f, GameObject.FindWithTag("Tomb").transform.position.y, 0);
        Assert.NotEqual(screen.x, GameObject.Find("Score Screen").transform.position.x);
        Assert.Equal(AllAchievements.control.highScore, Mathf.RoundToInt(Play.Score.score));

        // Restart returns the player to lane 3, counts a second life and hides the restart button.
        status = play.Run("restart");
        Assert.Contains("lane 3", status);
        Assert.Contains("life 2", status);
        Assert.DoesNotContain("RESTART", status);
    }

    [Fact]
    public void PopUpsFadeTheListMarksUnlockedRowsAndQuitSaves()
    {
        Play play = new Play();
        // The Achievement Notification exists at start and is gone after 130 frames.
        Assert.NotNull(GameObject.Find("Achievement Notification"));
        play.Run("wait 130");
        Assert.Null(GameObject.Find("Achievement Notification"));
        Assert.Contains("| achievements: THANK YOU |", play.Run("achievements"));
        // Quit saves the progress. A second Play over the same folder loads thankYou and counts
        // life 2. Count reads only the popups field, and THANK YOU must not appear there again.
        play.Run("quit");

        Play again = new Play(dir: play.dir);
        Assert.True(AllAchievements.control.thankYou);
        Assert.Equal(2, AllAchievements.control.livesLived);
        Assert.Equal(0, Play.Count(again.host.Status(), "THANK YOU"));
    }

    [Fact]
    public void TheSkyChangesWithFruitAndPlayTimeUnlocksAchievements()
    {
        Play play = new Play();
        play.Start();
        Material sky = Play.Get<SkyChanger>("LevelManager").sky1;
        Color first = sky.GetColor("_SkyColor");
        // Setting fruits to 35 directly crosses the second sky threshold on the next frame: SCENIC
        // unlocks and sky1's _SkyColor changes.
        Play.Player.fruits = 35;
        string status = play.Run("wait 1");
        Assert.Contains("SCENIC", status);
        Assert.Contains("sky 2", status);
        Assert.NotEqual(first, sky.GetColor("_SkyColor"));
        play.Run("wait 1");
        // One frame later, Lane3's Animator runs at 18.5, above the 16.5 seen for Lane1 in
        // ordinary play.
        Assert.Equal(18.5f, Play.Get<Animator>("Lane3").speed);
        // 1800 more frames unlock CONCENTRATE! but not KEEP GOING!.
        status = play.Run("wait 1800");
        Assert.Contains("CONCENTRATE!", status);
        Assert.DoesNotContain("KEEP GOING!", status);
    }

    [Fact]
    public void PanelsOpenAndCloseAndLoadLevelSavesBeforeLoading()
    {
        Play play = new Play();
        play.Run("leaderboard");
        Assert.NotNull(GameObject.FindWithTag("Leaderboard"));
        play.Run("close leaderboard");
        Assert.Null(GameObject.FindWithTag("Leaderboard"));
        play.Run("howto");
        Assert.NotNull(GameObject.FindWithTag("HowToPlay"));
        play.Run("close howto");
        Assert.Null(GameObject.FindWithTag("HowToPlay"));

        // LoadLevel must write playerInfo.dat at once. The scene swaps only at the next frame,
        // after which the menu lists Runner.
        Play.Get<LevelManager>("LevelManager").LoadLevel(Host.MenuScene);
        Assert.True(File.Exists(Path.Combine(play.dir, "playerInfo.dat")));
        Assert.Contains("menu: Runner", play.Run("wait 1"));
    }

    [Fact]
    public void TheTogglesSilenceSoundsAndMuteMusic()
    {
        Play play = new Play();
        play.Start();
        // With sound on, a lane move raises the move sound. After the sound toggle, the next move
        // raises none and soundOn is false.
        Assert.Contains("sounds move", play.Run("left"));
        play.Run("sound");
        Assert.Contains("sounds -", play.Run("right"));
        Assert.False(MusicControl.control.soundOn);
        // The music command flips mute on the main music source each time it runs.
        Assert.Contains("music main (muted)", play.Run("music"));
        Assert.True(MusicControl.control.mainMusic.mute);
        play.Run("music");
        Assert.False(MusicControl.control.mainMusic.mute);
        // After the game scene is reloaded and the main music is stopped by hand, the next frame
        // reports main music again.
        Play.Get<LevelManager>("LevelManager").LoadLevel(Host.GameScene);
        MusicControl.control.mainMusic.Stop();
        Assert.Contains("music main", play.Run("wait 1"));
    }

    [Fact]
    public void TheSceneIsDressedAtStart()
    {
        Play play = new Play();
        MaterialManager materials = Play.Materials;
        // Exactly two Dark objects exist, each using the secondary material with a z scale of 0.5,
        // and no object named Bright remains.
        foreach (GameObject dark in GameObject.FindGameObjectsWithTag("Dark"))
        {
            Assert.Same(materials.secondary, dark.GetComponent<Renderer>().sharedMaterial);
            Assert.Equal(0.5f, dark.transform.localScale.z);
        }
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Dark").Length);
        Assert.Null(GameObject.Find("Bright"));
        // The Meter uses secondary then main, the lane marker shares Lane1's material, the
        // swatch's texture x offset is 0.8 and the title starts at alpha 0.
        Material[] meter = GameObject.Find("Meter").GetComponent<Renderer>().sharedMaterials;
        Assert.Same(materials.secondary, meter[0]);
        Assert.Same(materials.main, meter[1]);
        Assert.Same(Play.Get<Renderer>("Lane1").sharedMaterial, GameObject.Find("Lane Marker").GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(0.8f, GameObject.Find("Player Swatch").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x);
        Assert.Equal(0f, GameObject.Find("Title").GetComponent<Text>().targetAlpha);
        // The name is set before the frame runs. Within that frame a shark named Shark 5 gets the
        // shark material and sharkTexture becomes 5.
        GameObject shark = play.Place(Play.Spawner.shark, new Vector3(-9f, 6f, 8.74f));
        shark.name = "Shark 5";
        play.Run("wait 1");
        Assert.Same(materials.shark, shark.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(5, materials.sharkTexture);
    }

    [Fact]
    public void TheSideboardSaysOneSloganAtATimeAndAllFortyUnlockAvidReaderOnce()
    {
        Play play = new Play();
        MessageTracker tracker = Object.FindObjectsOfType(typeof(MessageTracker)).Cast<MessageTracker>().Single();
        // The (bool) cast in the next lines throws unless every public field of MessageTracker is
        // a bool, one flag per slogan.
        FieldInfo[] flags = typeof(MessageTracker).GetFields();
        play.host.Frames(600);
        // After 600 frames, one to three slogans have been shown.
        Assert.InRange(flags.Count(flag => (bool)flag.GetValue(tracker)), 1, 3);
        // Every flag except fourty is set by hand. Frames then run, at most 100000, until fourty
        // turns true, and one frame more lets AVID READER pop up exactly once.
        foreach (FieldInfo flag in flags.Where(flag => flag.Name != "fourty")) flag.SetValue(tracker, true);
        for (int frame = 0; frame < 100000 && !tracker.fourty; frame++) play.host.Frames(1);
        play.host.Frames(1);
        Assert.Equal(1, Play.Count(play.host.Status(), "AVID READER"));
    }

    [Fact]
    public void TheGalleryGunHitsTheTargetItAimsAtWhileAmmoLasts()
    {
        Play play = new Play(Host.GalleryScene);
        // Aiming at 773, 540 and waiting 40 frames lines the gun up on Target A. The first shot
        // takes ammo from 5 to 4, scores one hit and turns the flare on.
        play.Run("aim 773 540");
        play.Run("wait 40");
        string status = play.Run("fire");
        Assert.Contains("ammo 4 | hits Target A 1, Target B 0 | flare on", status);
        Assert.Contains("shot", status);
        // Four more shots 20 frames apart empty the gun. A sixth shot then leaves ammo at 0 and
        // Target A at 5 hits, with neither flare nor sound.
        for (int shot = 0; shot < 4; shot++)
        {
            play.Run("wait 20");
            play.Run("fire");
        }
        play.Run("wait 20");
        status = play.Run("fire");
        Assert.Contains("ammo 0 | hits Target A 5, Target B 0 | flare off | sounds -", status);
    }

    [Fact]
    public void TheSceneMenuLabelsItsButtonsAndLoadsTheOneClicked()
    {
        Play play = new Play(Host.MenuScene);
        Assert.Contains("menu: Runner, Shooting Gallery", play.host.Status());
        // A click on a label no button has returns an error. A click on Shooting Gallery loads
        // that scene, which shows 5 ammo and is named by Engine.sceneName.
        Assert.StartsWith("error", play.Run("click Nowhere"));
        Assert.Contains("ammo 5", play.Run("click Shooting Gallery"));
        Assert.Equal(Host.GalleryScene, Engine.sceneName);
    }
}
