/*
 * Checks the edge rules that the jobs rest on: lane limits, each power-up effect, spawning during
 * a dance, the heavy meter, the lane-bar bonus, achievement triggers, save loading and pausing,
 * sound toggling, command errors and the gun's cooldown. Many tests set a script's public field
 * directly, such as powerUp, mirror, fruits, depressionMeter, score or livesLived, and then run
 * frames. This shows how the game reacts to a state without playing up to it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// From lane 3, two left moves reach lane 1. A third keeps lane 1 and raises no sound, and a
    /// tap at the centre, x 960, moves nowhere. Five right moves stop at lane 5, depth 4 × 2.185 =
    /// 8.74.
    /// </summary>
    [Fact]
    public void LanesStopAtOneAndFiveAndACentreTapMovesNowhere()
    {
        Play play = new Play();
        play.Start();
        play.Run("left");
        play.Run("wait 10");
        play.Run("left");
        play.Run("wait 10");
        string status = play.Run("left");
        Assert.Contains("lane 1", status);
        Assert.Contains("sounds -", status);
        Assert.Contains("lane 1", play.Run("tap 960"));
        for (int i = 0; i < 5; i++)
        {
            play.Run("right");
            play.Run("wait 10");
        }
        Assert.Contains("lane 5", play.host.Status());
        Assert.Equal(8.74f, Play.PlayerObject.transform.position.z, 3);
    }

    [Fact]
    public void EachPowerUpEffectShowsItsViewLabelAndClock()
    {
        Play play = new Play();
        play.Start();
        PlayerCollision player = Play.Player;
        player.powerUp = true;
        player.mirror = true;
        // Mirror sets the camera's mirrorCam, moves the camera to about x 0.69 (precision 1) and
        // shows ClockMirror.
        Assert.Contains("power MIRROR MODE", play.Run("wait 30"));
        Assert.True(Play.Get<CameraFlip>("MainCamera").mirrorCam);
        Assert.Equal(0.69f, GameObject.FindWithTag("MainCamera").transform.position.x, 1);
        Assert.NotNull(GameObject.FindWithTag("ClockMirror"));

        player.mirror = false;
        player.small = true;
        Assert.Contains("power SHRINK", play.Run("wait 1"));
        // Shrink scales the player to 0.2 on x.
        Assert.Equal(0.2f, Play.PlayerObject.transform.localScale.x);

        player.small = false;
        // Slow with lane flag one slows lane 1 only. Lane1's Animator drops to 3.5 while Lane2
        // stays at 16.5. In 31 frames the lane-1 orb moves only from -9 to between -8 and -7,
        // while the lane-5 orb passes -3.
        player.laneSlow = true;
        player.one = true;
        GameObject orb = play.Place(Play.Spawner.colorOrb, new Vector3(-9f, 5.5f, 0f));
        orb.name = "Color Orb 1";
        GameObject other = play.Place(Play.Spawner.colorOrb, new Vector3(-9f, 5.5f, 8.74f));
        other.name = "Color Orb 5";
        Assert.Contains("power SLOW", play.Run("wait 1"));
        play.Run("wait 30");
        Assert.Equal(3.5f, Play.Get<Animator>("Lane1").speed);
        Assert.Equal(16.5f, Play.Get<Animator>("Lane2").speed);
        Assert.InRange(orb.transform.position.x, -8f, -7f);
        Assert.True(other.transform.position.x > -3f);
    }

    [Fact]
    public void APowerFruitDuringAPowerUpDoesNotRollAgainAndLosesItsIcon()
    {
        Play play = new Play();
        play.Start();
        PlayerCollision player = Play.Player;
        // With shrink already running at timer 5, a second power fruit rolls nothing new and the
        // timer stays 5 to whole units. The waiting power orb loses its power flag, and its first
        // child, shown by hand, is hidden again.
        player.powerUp = true;
        player.timer = 5f;
        player.small = true;
        GameObject waiting = play.Place(Play.Spawner.colorOrb, new Vector3(-40f, 5f, 0f));
        play.Run("wait 1");
        waiting.GetComponent<TextureScroll>().power = true;
        waiting.transform.GetChild(0).gameObject.SetActive(true);
        play.Fruit(3, power: true);
        play.Run("wait 1");
        Assert.True(player.small);
        Assert.False(player.laneSpeed || player.laneSlow || player.mirror);
        Assert.Equal(5f, player.timer, 0);
        Assert.False(waiting.GetComponent<TextureScroll>().power);
        Assert.False(waiting.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void SpawningStopsWhileDancing()
    {
        Play play = new Play();
        play.Start(spawning: true);
        // While dance is set, 120 frames bring neither bombs nor fruit; within 60 frames of
        // clearing it, a bomb appears.
        Play.Player.dance = true;
        play.Run("wait 120");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bomb"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("ColorOrb"));
        Play.Player.dance = false;
        play.Run("wait 60");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Bomb"));
    }

    [Fact]
    public void HeavyZeroesGainsAndMultipliesLossesAndAPhaseEndsAfterTwentySeconds()
    {
        Play play = new Play();
        play.Start();
        ScoreUpdater score = Play.Score;
        // A full depression meter starts the heavy phase within two frames, with its music.
        score.depressionMeter = 1f;
        string status = play.Run("wait 2");
        Assert.Contains("HEAVY!", status);
        Assert.Contains("music heavy", status);
        float before = score.score;
        // In heavy, ten frames in one lane add nothing, while a left move and 9 frames take more
        // than 50 points off.
        play.Run("wait 10");
        Assert.Equal(before, score.score, 2);
        play.Run("left");
        play.Run("wait 9");
        Assert.True(score.score < before - 50f);
        // 1200 more frames end the phase: main music returns, the meter is at most 0.05 and CHUMP
        // CHANGE unlocks.
        status = play.Run("wait 1200");
        Assert.DoesNotContain("HEAVY!", status);
        Assert.Contains("music main", status);
        Assert.InRange(score.depressionMeter, 0f, 0.05f);
        Assert.Contains("CHUMP CHANGE", status);
    }

    [Fact]
    public void FillingAllFiveLanesPaysTheBonusAndClearsTheBar()
    {
        Play play = new Play();
        play.Start();
        // Four fruit of each colour, twenty in all, fill all five lanes. The bonus of about 25000
        // (24990 to 25010) is measured across the second frame waited after the last fruit.
        for (int colour = 1; colour <= 5; colour++)
        {
            for (int i = 0; i < 4; i++) play.Fruit(colour);
        }
        play.Run("wait 1");
        float before = Play.Score.score;
        string status = play.Run("wait 1");
        Assert.InRange(Play.Score.score - before, 24990f, 25010f);
        Assert.Contains("DELICIOUS", status);
        Assert.Contains("all lanes full", status);
        Transform bar = GameObject.Find("Fruit Icons").transform;
        // The bonus clears the bar: each lane's third icon, child 2, is hidden.
        Assert.All(Enumerable.Range(0, 5), lane => Assert.False(bar.GetChild(lane).GetChild(2).gameObject.activeSelf));
    }

    [Fact]
    public void DanceWithEveryLaneFlagUnlocksBackUpDancersAndEndsIntoMainMusic()
    {
        Play play = new Play();
        play.Start();
        MaterialManager materials = Play.Materials;
        // With both palette flags already set and all five lane flags on, one super fruit starts a
        // dance with funkin and BACK-UP DANCERS. It clears warmFruit and stops Lane2's Animator
        // (speed 0). After 620 frames the dance is over and main music plays.
        materials.brightFruit = true;
        materials.warmFruit = true;
        PlayerCollision player = Play.Player;
        player.one = player.two = player.three = player.four = player.five = true;
        play.Fruit(2, super: true);
        string status = play.Run("wait 1");
        Assert.Contains("BACK-UP DANCERS", status);
        Assert.True(player.dance && player.funkin);
        Assert.False(materials.warmFruit);
        Assert.Equal(0f, Play.Get<Animator>("Lane2").speed);
        status = play.Run("wait 620");
        Assert.DoesNotContain("dancing", status);
        Assert.Contains("music main", status);
    }

    [Fact]
    public void WhileDancingTheModelKeepsItsColourOffsetsOnBothTextures()
    {
        Play play = new Play();
        play.Start();
        // After a colour-2 fruit, two frames of dancing set the x offset to 0.55 on both _MainTex
        // and _MainTex2.
        play.Fruit(2);
        Play.Player.dance = true;
        play.Run("wait 2");
        Material model = Play.Get<Renderer>("PlayerTex").sharedMaterial;
        Assert.Equal(0.55f, model.GetTextureOffset("_MainTex").x);
        Assert.Equal(0.55f, model.GetTextureOffset("_MainTex2").x);
    }

    [Fact]
    public void DeathsBySharkAndBombUnlockTheirAchievements()
    {
        Play play = new Play();
        play.Start();
        // A shark on a shrunken player kills it, unlocks SHARK ATTACK and FISH FOOD, sets the
        // shark's bite flag and plays the bite sound. Within 130 frames the shark compares equal
        // to null.
        Play.Player.small = true;
        GameObject shark = play.Place(Play.Spawner.shark);
        string status = play.Run("wait 2");
        Assert.Contains("dead", status);
        Assert.Contains("SHARK ATTACK", status);
        Assert.Contains("FISH FOOD", status);
        Assert.Contains("shark bite", status);
        Assert.True(shark.GetComponent<SharkAnim>().bite);
        play.Run("wait 130");
        Assert.True(shark == null);

        play.Run("restart");
        // After restart, a bomb death in mirror mode unlocks WHICH WAY IS LEFT?.
        Play.Player.mirror = true;
        play.Place(Play.Spawner.bomb);
        Assert.Contains("WHICH WAY IS LEFT?", play.Run("wait 2"));
    }

    [Fact]
    public void GameOverUnlocksShakeItOffBelowZeroAndImprovementOnABetterScore()
    {
        Play play = new Play();
        play.Start();
        // One left move and 30 frames leave a final score below zero, which the saved high score
        // then holds. A second game that beats it unlocks IMPROVEMENT.
        play.Run("left");
        play.Run("wait 30");
        play.Place(Play.Spawner.bomb);
        Assert.Contains("SHAKE IT OFF", play.Run("wait 2"));
        int first = AllAchievements.control.highScore;
        Assert.True(first < 0);

        play.Run("restart");
        play.Start();
        play.Place(Play.Spawner.bomb);
        string status = play.Run("wait 2");
        Assert.Contains("IMPROVEMENT", status);
        Assert.True(AllAchievements.control.highScore > first);
    }

    [Fact]
    public void AMalformedSaveCountsAsNoSaveAndPauseSavesOncePerResume()
    {
        string dir = Play.NewDir();
        string save = Path.Combine(dir, "playerInfo.dat");
        // Unparsable save text counts as no save: life 1, with THANK YOU queued.
        File.WriteAllText(save, "{not json");
        Play play = new Play(dir: dir);
        Assert.Equal(1, AllAchievements.control.livesLived);
        Assert.Contains("THANK YOU", play.host.Status());

        // The first pause leaves the file untouched. After a resume, the next pause writes JSON
        // holding livesLived 1. A later pause with no resume between writes nothing, so the
        // deleted file stays absent.
        play.Run("pause");
        Assert.Equal("{not json", File.ReadAllText(save));
        play.Run("resume");
        play.Run("pause");
        Assert.Contains("\"livesLived\":1", File.ReadAllText(save));
        File.Delete(save);
        play.Run("pause");
        Assert.False(File.Exists(save));
    }

    [Fact]
    public void TheHundredthLifeUnlocksDedication()
    {
        Play play = new Play();
        // Setting 99 and quitting saves it; the next launch counts life 100 and DEDICATION unlocks
        // within one frame.
        AllAchievements.control.livesLived = 99;
        play.Run("quit");
        Play again = new Play(dir: play.dir);
        Assert.Contains("DEDICATION", again.Run("wait 1"));
        Assert.Equal(100, AllAchievements.control.livesLived);
    }

    [Fact]
    public void FruitPastSeveralSkyThresholdsAppliesEachLookAndIdlingIsHesitant()
    {
        Play play = new Play();
        // 3610 idle frames on the menu unlock HESITANT.
        string status = play.Run("wait 3610");
        Assert.Contains("HESITANT", status);
        play.Start();
        // Jumping fruits to 200 crosses four sky thresholds in one frame. Each look is applied,
        // giving sky 5, four achievements and a final star size of 0.99.
        Play.Player.fruits = 200;
        status = play.Run("wait 1");
        Assert.Contains("sky 5", status);
        foreach (string name in new[] { "SCENIC", "TRAVELER", "LONG ROAD", "ASTRONAUT" }) Assert.Contains(name, status);
        Assert.Equal(0.99f, Play.Get<SkyChanger>("LevelManager").sky1.GetFloat("_StarsSize"));
    }

    [Fact]
    public void ScoreThresholdsUnlockOnTheFrameTheyAreReached()
    {
        Play play = new Play();
        play.Start();
        // One frame's gain carries 4999.5 past the WARMING UP threshold, which unlocks it and JUST
        // STARTING OUT on that frame but not GOT THE HANG OF IT.
        Play.Score.score = 4999.5f;
        string status = play.Run("wait 1");
        Assert.Contains("JUST STARTING OUT", status);
        Assert.Contains("WARMING UP", status);
        Assert.DoesNotContain("GOT THE HANG OF IT", status);
    }

    [Fact]
    public void ASoundRaisedWhileSoundIsOffIsDroppedNotDelayed()
    {
        Play play = new Play();
        play.Start();
        // A move sound raised while sound is off is dropped. Turning sound back on reports no
        // sound, and only the next move reports move.
        play.Run("sound");
        play.Run("left");
        Assert.Contains("sounds -", play.Run("sound"));
        Assert.True(MusicControl.control.soundOn);
        Assert.Contains("sounds move", play.Run("right"));
    }

    [Fact]
    public void UnknownCommandsAndHiddenButtonsAreRefusedAndPlayGoesOn()
    {
        Play play = new Play();
        // Bad commands and a hidden restart button return error strings and advance no frame:
        // Engine.frame stays 1, and the next wait reports frame 2.
        Assert.Equal("error: unknown command: jump", play.Run("jump"));
        Assert.StartsWith("error", play.Run("wait -3"));
        Assert.StartsWith("error", play.Run("tap left"));
        Assert.Equal("error: the restart button is not shown", play.Run("restart"));
        Assert.Equal(1, Engine.frame);
        Assert.Contains("frame 2", play.Run("wait 1"));
    }

    [Fact]
    public void TheGunFiresOncePerCooldownWhileTheButtonIsHeld()
    {
        Play play = new Play(Host.GalleryScene);
        play.Run("aim 1147 540");
        play.Run("wait 40");
        // Three fire commands with no wait between them fire once (ammo 4, Target B hit once).
        // Aiming at 960, 100 and waiting 40 frames, the next shot spends ammo but hits neither
        // target.
        play.Run("fire");
        play.Run("fire");
        string status = play.Run("fire");
        Assert.Contains("ammo 4 | hits Target A 0, Target B 1", status);
        play.Run("aim 960 100");
        play.Run("wait 40");
        Assert.Contains("ammo 3 | hits Target A 0, Target B 1", play.Run("fire"));
    }
}
