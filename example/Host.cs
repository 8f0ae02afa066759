/*
 * Runs a console session against the scenes. The constructor clears the engine's static state,
 * points saves at the given folder, registers the three scene builders and loads one. Frames
 * advances the engine one step at a time, and after each step records newly shown achievement
 * popups and the sound effects played. Run turns a typed line into one frame's Input or a button
 * click, then returns Status. Status reports only what happened since the previous report, because
 * it empties the sound list and GameStatus empties the popup list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.ShootingGallery;
using Object = UnityEngine.Object;
using UIButton = UnityEngine.UI.Button;

/// <summary>
/// The host example: it does the engine's part for the scripts. It builds and registers the scenes,
/// runs frames at a fixed 1/60 s, turns typed commands into one frame's input or a button click,
/// and describes what a player sees in one status line.
/// </summary>
public partial class Host
{
    /// <summary>
    /// Holds every notification object already recorded. HashSet.Add returns false for one already
    /// seen, so a popup that stays up for many frames is listed once. The set is never cleared.
    /// </summary>
    private readonly HashSet<GameObject> seenPopups = new HashSet<GameObject>();
    /// <summary>
    /// Popup texts waiting for the next status. Only GameStatus clears this list, so popups
    /// gathered in another scene wait until the game scene is shown.
    /// </summary>
    private readonly List<string> popups = new List<string>();
    /// <summary>
    /// Clip names of the effects played since the last status; Status empties it every time.
    /// </summary>
    private readonly List<string> sounds = new List<string>();

    /// <summary>
    /// Set only by the quit command; the Program loop stops reading input once it is true.
    /// </summary>
    public bool quit;

    public Host(string dataPath, string startScene = GameScene)
    {
        // These are static, so they are cleared here to keep a previous Host's objects from
        // carrying into this one.
        Engine.Reset();
        AllAchievements.control = null;
        MusicControl.control = null;
        Application.persistentDataPath = dataPath;
        Engine.RegisterScene(GameScene, BuildGame);
        Engine.RegisterScene(MenuScene, BuildMenu);
        Engine.RegisterScene(GalleryScene, BuildGallery);
        Engine.LoadScene(startScene);
        // Runs one frame so the new scene's scripts have updated once before the first status is
        // read.
        Frames(1);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            // Any Fader named "Achievement Notification" is read, and its child Text supplies the
            // popup text.
            foreach (Fader fader in Object.FindObjectsOfType(typeof(Fader)).Cast<Fader>())
            {
                if (fader.name == "Achievement Notification" && seenPopups.Add(fader.gameObject))
                {
                    popups.Add(fader.GetComponentInChildren<Text>().text);
                }
            }
            // Music tracks sit on the object that carries MusicControl, so this filter leaves only
            // effects, such as "pickup" or "shark bite".
            sounds.AddRange(Engine.TakePlayed().Where(s => s.GetComponent<MusicControl>() == null).Select(s => s.clip.name));
        }
    }

    /// <summary>
    /// Carries out one typed command and returns the line to print: the status, or an error.
    /// </summary>
    public string Run(string line)
    {
        // Splitting on spaces and dropping empty entries normalises the line: "  close
        // achievements " becomes command "close achievements" with argument "achievements".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words);
        string argument = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
        // Every word after the first is parsed with the invariant culture, and a word that is not
        // a number becomes NaN, so "aim 10 x" gives [10, NaN] and matches neither case below.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool oneNumber = numbers.Length == 1 && !float.IsNaN(numbers[0]);
        // An empty line gives null here and falls to default, where the lookup of "" fails and the
        // reply is "error: unknown command: ".
        switch (words.FirstOrDefault())
        {
            // Only a whole, non-negative count is accepted. "wait 2.5" and "wait -1" fall to
            // default and give the unknown-command error. The frames run here, so no extra frame
            // follows.
            case "wait" when oneNumber && numbers[0] >= 0 && numbers[0] == (int)numbers[0]:
                Frames((int)numbers[0]);
                return Status();
            case "left" when argument == null:
            case "right" when argument == null:
                // The key name is the command itself, "left" or "right"; with an argument the line
                // falls to default.
                Input.keysDown.Add(command);
                break;
            case "tap" when oneNumber:
                Input.mouseDown = true;
                // A tap is a press at the given x, centred vertically (540 at the 1080-pixel
                // height).
                Input.mousePosition = new Vector3(numbers[0], Screen.height / 2f, 0f);
                break;
            case "aim" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                // Only the position changes. Input.Clear leaves mousePosition alone, so the aim
                // stays until the next aim or tap.
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0f);
                break;
            case "fire" when argument == null:
                Input.mouseHeld = true;
                break;
            case "click" when argument != null:
                // Takes the first button whose child Text matches the argument exactly; the ?.
                // skips buttons that have no Text.
                UIButton labelled = Object.FindObjectsOfType(typeof(UIButton)).Cast<UIButton>()
                    .FirstOrDefault(b => b.GetComponentInChildren<Text>()?.text == argument);
                if (labelled == null) return "error: no button labelled " + argument;
                return Click(labelled);
            case "pause" when argument == null:
            case "resume" when argument == null:
                // OnApplicationPause gets true for pause and false for resume.
                Engine.Broadcast("OnApplicationPause", command == "pause");
                break;
            case "quit" when argument == null:
                // Quit returns without running a frame.
                Engine.Broadcast("OnApplicationQuit");
                quit = true;
                return Status();
            default:
                // Multi-word button commands arrive here, because "close" is no case label but
                // "close achievements" is a key in buttons.
                if (!buttons.TryGetValue(command, out UIButton button)) return "error: unknown command: " + line.Trim();
                // A button whose panel is hidden cannot be clicked this way.
                if (!button.gameObject.activeInHierarchy) return "error: the " + command + " button is not shown";
                return Click(button);
        }
        // The input cases break to here, so a single frame sees the input before the engine clears
        // it.
        Frames(1);
        return Status();
    }

    /// <summary>
    /// A click, then a frame. A listener that throws is reported, as the engine logs it.
    /// </summary>
    private string Click(UIButton button)
    {
        // When the listener throws, the exception is recorded and no frame is run, so the frame
        // count does not advance.
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Engine.errors.Add(e);
            return "error: the click failed: " + e.Message;
        }
        Frames(1);
        return Status();
    }

    public string Status()
    {
        List<string> parts = new List<string> { "frame " + Engine.frame };
        if (Engine.sceneName == GameScene) parts.AddRange(GameStatus());
        if (Engine.sceneName == MenuScene)
        {
            // Lists the text of every Text in the menu scene.
            parts.Add("menu: " + string.Join(", ", Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Select(t => t.text)));
        }
        if (Engine.sceneName == GalleryScene)
        {
            parts.Add("ammo " + ammo.AmmoCount);
            parts.Add("hits " + string.Join(", ", Object.FindObjectsOfType(typeof(ShootingTarget)).Cast<ShootingTarget>().Select(t => t.name + " " + t.hits)));
            parts.Add("flare " + (flare.enabled ? "on" : "off"));
        }
        parts.Add("sounds " + Listed(sounds));
        sounds.Clear();
        return string.Join(" | ", parts);
    }

    private IEnumerable<string> GameStatus()
    {
        GameObject player = GameObject.FindWithTag("Player");
        ScoreUpdater score = GameObject.FindWithTag("ScoreCheck").GetComponent<ScoreUpdater>();
        SkyChanger sky = GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>();
        PowerupText power = Object.FindObjectsOfType(typeof(PowerupText)).Cast<PowerupText>().First();
        MusicControl music = MusicControl.control;
        // FindWithTag gives null once the player object is gone, which is read as death.
        if (player == null) yield return "dead, high score " + AllAchievements.control.highScore;
        else
        {
            PlayerCollision collision = player.GetComponent<PlayerCollision>();
            yield return "lane " + player.GetComponent<PlayerMovement>().ZPos + " colour " + collision.colorNum + (collision.dance ? " dancing" : "");
        }
        yield return "life " + AllAchievements.control.livesLived;
        // The board's newlines are removed to keep the status on one line.
        yield return "board \"" + scoreBoard.text.Replace("\n", "") + "\"";
        yield return "side \"" + sideboard.text + "\"";
        yield return "power " + (power.textObject.activeSelf ? power.text.text : "-");
        Transform icons = Object.FindObjectsOfType(typeof(FruitIconReset)).Cast<FruitIconReset>().First().transform;
        // One entry per child of the icons object, numbered from 1, counting the icons that are
        // shown, such as "1:2 2:0 3:3 4:0 5:1".
        yield return "fruit " + string.Join(" ", Enumerable.Range(0, icons.childCount).Select(lane => (lane + 1) + ":" + Shown(icons.GetChild(lane)).Count()));
        // The invariant culture keeps the decimal point the same on any machine's locale.
        yield return string.Format(CultureInfo.InvariantCulture, "burst {0:0.000}{1} heavy {2:0.000}{3}",
            score.burstMeter, score.burst ? " BURST!" : "", score.depressionMeter, score.depression ? " HEAVY!" : "");
        // Counts the change flags that are set, so three flags give "sky 4"; the order in which
        // they were set does not matter.
        int stage = new[] { sky.change1, sky.change2, sky.change3, sky.change4 }.Count(c => c);
        // palletNum must be 0 to 3; index 0 gives an empty palette word.
        yield return "palette " + new[] { "", "bright", "warm", "pastel" }[GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().palletNum] + " sky " + (stage + 1);
        // Tracks are checked in this order, so funk is reported when more than one is playing.
        AudioSource track = new[] { music.funk, music.burst, music.heavy, music.mainMusic }.FirstOrDefault(s => s.isPlaying);
        yield return "music " + (track == null ? "none" : track.clip.name) + (music.musicOn ? "" : " (muted)");
        yield return "popups " + Listed(popups);
        popups.Clear();
        LevelManager level = sky.GetComponent<LevelManager>();
        if (level.achievements.activeInHierarchy)
        {
            // The path matches BuildCanvas: panel, Scroll, List, rows. A row counts as unlocked
            // when its colour equals its unlockedColor, and BuildCanvas creates the rows grey.
            List<string> unlocked = Shown(level.achievements.transform.GetChild(0).GetChild(0))
                .Where(row => row.GetComponent<Text>().color.Equals(row.GetComponent<UnlockingText>().unlockedColor))
                .Select(row => row.GetComponent<Text>().text).ToList();
            yield return "achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked));
        }
        if (level.leaderboardz.activeInHierarchy) yield return "leaderboard";
        if (level.howTo.activeInHierarchy) yield return "how to";
        // BuildCanvas always registers restart, so this lookup does not fail in the game scene.
        if (buttons["restart"].gameObject.activeInHierarchy) yield return "RESTART";
    }

    /// <summary>
    /// The children of a transform that are shown.
    /// </summary>
    private static IEnumerable<Transform> Shown(Transform parent)
        => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(child => child.gameObject.activeSelf);

    /// <summary>
    /// An empty list prints as "-" so the field is never blank.
    /// </summary>
    private static string Listed(List<string> items) => items.Count == 0 ? "-" : string.Join(", ", items);
}
