/*
 * Builds each scene from GameObjects made in code. Make creates an object with an optional tag,
 * parent and position, Add attaches a component and runs a setter on it, and Serialize writes
 * non-public fields through reflection. Each Build method first empties buttons, because Clickable
 * registers every command's button and the dictionary must describe only the scene on show.
 * BuildGame creates the managers, player, lanes, screens and spawn templates, and BuildCanvas adds
 * the UI wired to LevelManager's methods. BuildMenu fills SceneLoader's private entry array, and
 * BuildGallery wires the gun and two targets. Host's status code reads these objects back by tag,
 * name, child order and the fields kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Leguar.DotMatrix;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.ShootingGallery;
using YAProgressBar;
using UIButton = UnityEngine.UI.Button;

/// <summary>
/// Builds the three scenes in code, doing the engine's part: the objects the scripts look up by tag
/// and name, the scripts attached where they belong, and their fields set as a scene file would.
/// Missing art (textures, sprites, sounds) is a blank placeholder.
/// </summary>
public partial class Host
{
    /// <summary>
    /// These names register the builders and are passed to LevelManager.LoadLevel by the restart
    /// button.
    /// </summary>
    public const string GameScene = "Game";
    public const string MenuScene = "Menu";
    public const string GalleryScene = "ShootingGallery";

    /// <summary>
    /// The buttons of the scene on show, by the command that clicks them.
    /// </summary>
    public readonly Dictionary<string, UIButton> buttons = new Dictionary<string, UIButton>();

    /// <summary>
    /// BuildGame sets the two boards and BuildGallery sets ammo and flare; each is only up to date
    /// while its scene is on show.
    /// </summary>
    public Controller scoreBoard;
    public Controller sideboard;
    public ProgressbarAmmo ammo;
    public LineRenderer flare;

    /// <summary>
    /// The tag and parent are optional, and the position defaults to the origin.
    /// </summary>
    private static GameObject Make(string name, string tag = null, GameObject parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The setter runs right after AddComponent and the component is returned, so calls can nest,
    /// as in Add&lt;Text&gt;(Make(...)).
    /// </summary>
    private static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// Sets a serialized private field, as the scene file does.
    /// </summary>
    private static void Serialize(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Each effect is its own AudioSource with a new clip that carries only a name, and that name
    /// is what the status prints.
    /// </summary>
    private static AudioSource Sound(GameObject go, string name) => Add<AudioSource>(go, s => s.clip = new AudioClip { name = name });

    private UIButton Clickable(GameObject go, string command, Action onClick)
    {
        UIButton button = Add<UIButton>(go);
        button.onClick.AddListener(() => onClick());
        // A second registration under the same command replaces the first; the three Close objects
        // stay apart only through their distinct commands.
        buttons[command] = button;
        return button;
    }

    private static Renderer Rend(GameObject go, Material material) => Add<Renderer>(go, r => r.sharedMaterial = material);

    private void BuildGame()
    {
        // Entries from a previous scene would point at destroyed objects, so the dictionary is
        // emptied first.
        buttons.Clear();
        // Later lines use these materials by their position in this list: 0 main, 1 secondary, 2
        // player, 3 deactivated, 4 shark.
        Material[] materials = "main secondary player deactivated shark brightToWarm warmToPastel pastelToBright playerMaterial"
            .Split(' ').Select(n => new Material { name = n }).ToArray();
        Texture[] textures = "bright warm pastel".Split(' ').Select(n => new Texture { name = n }).ToArray();
        Material fruit = new Material { name = "fruit" };

        // The popup's Text sits on a child named "Text", which Frames reads through
        // GetComponentInChildren.
        GameObject notification = Make("Achievement Notification");
        Text notificationText = Add<Text>(Make("Text", parent: notification));
        Add<Fader>(notification, f => { f.mImage = Add<Image>(notification); f.mText = notificationText; });
        // The notification becomes a template asset that AllAchievements holds.
        Engine.MakeAsset(notification);
        Add<AllAchievements>(Make("AllAchievements", "VariableHolder"), a => a.achievementNotification = notification);

        GameObject music = Make("MusicControl");
        // All four tracks sit on the object that carries MusicControl, which is what keeps them
        // out of the reported sounds.
        Add<MusicControl>(music, m =>
        {
            m.mainMusic = Sound(music, "main"); m.burst = Sound(music, "burst");
            m.heavy = Sound(music, "heavy"); m.funk = Sound(music, "funk");
        });

        Add<MaterialManager>(Make("MaterialManager", "MaterialManager"), m =>
        {
            m.materials = materials;
            m.bright = textures[0]; m.warm = textures[1]; m.pastel = textures[2];
        });

        GameObject player = Make("Player", "Player", position: new Vector3(4.5f, 5.95f, 4.37f));
        Add<PlayerMovement>(player);
        Add<PlayerCollision>(player);
        Add<TriggerSound>(player, t =>
        {
            t.sound = Sound(player, "pickup"); t.sound2 = Sound(player, "super fruit"); t.sound3 = Sound(player, "palette");
            t.sound4 = Sound(player, "move"); t.sound5 = Sound(player, "heavy voice"); t.sound6 = Sound(player, "burst voice");
        });
        Add<Animator>(player);
        Add<Rigidbody>(player);
        Add<AnimationSelect>(player);
        Add<ResetDance>(player);
        // The model child starts at the player's own position and carries the player material and
        // the PlayerTex tag.
        GameObject model = Make("pCube14", "PlayerTex", player, player.transform.position);
        Rend(model, materials[2]);
        Add<TextureScroll>(model);
        Add<SetTheFunk>(model);

        // The tomb starts above the player's position, at the same x and z.
        GameObject tomb = Make("Tomb", "Tomb", position: new Vector3(4.5f, 11f, 4.37f));
        Add<TombDrop>(tomb);
        Add<TriggerSound>(tomb, t => t.sound = Sound(tomb, "tomb"));
        GameObject camera = Make("Main Camera", "MainCamera", position: new Vector3(8.4f, 9.75f, 4.37f));
        Add<Camera>(camera);
        Add<CameraFlip>(camera);

        GameObject levelManager = Make("LevelManager", "LevelManager");
        // LevelManager, SkyChanger, Button and ResetMainMusic share one object, so GameStatus can
        // find SkyChanger by tag and reach LevelManager through it.
        LevelManager level = Add<LevelManager>(levelManager);
        Add<SkyChanger>(levelManager, s =>
        {
            s.sky1 = new Material { name = "sky1" }; s.sky2 = new Material { name = "sky2" }; s.sky3 = new Material { name = "sky3" };
            s.sky4 = new Material { name = "sky4" }; s.sky5 = new Material { name = "sky5" };
        });
        // global:: names the scene script Button, not UnityEngine.UI.Button.
        Add<global::Button>(levelManager);
        Add<ResetMainMusic>(levelManager);

        // SpawnManager gets the transforms of the templates that BombPrefab, OrbPrefab and
        // SharkPrefab make assets.
        Add<SpawnManager>(Make("Spawn", "Spawn"), s =>
        {
            s.bomb = BombPrefab(materials[0]).transform;
            s.colorOrb = OrbPrefab(fruit).transform;
            s.shark = SharkPrefab(materials[4]).transform;
        });
        Add<ScoreUpdater>(Make("ScoreCheck", "ScoreCheck"));
        GameObject explosion = Make("ExplosionSound", "ExplosionSound");
        Add<TriggerSound>(explosion, t => { t.sound = Sound(explosion, "explosion"); t.sound2 = Sound(explosion, "game over"); });
        GameObject burst = Make("Burst", "Burst");
        Add<TriggerSound>(burst, t => t.sound = Sound(burst, "burst horn"));
        GameObject depression = Make("Depression", "Depression");
        Add<TriggerSound>(depression, t => t.sound = Sound(depression, "heavy horn"));

        for (int lane = 1; lane <= 5; lane++)
        {
            // The five belts are tagged Lane1 to Lane5 and spaced 2.185 apart on z, so lane 1 is
            // at 0 and lane 5 at 8.74.
            GameObject belt = Make("Belt " + lane, "Lane" + lane, position: new Vector3(0f, 4f, (lane - 1) * 2.185f));
            Rend(belt, materials[0]);
            Add<BeltSpeedo>(belt, b => b.anim = Add<Animator>(belt));
        }
        GameObject marker = Make("Lane Marker");
        Rend(marker, materials[1]);
        Add<LaneColor>(marker);

        GameObject scoreScreen = Make("Score Screen", position: new Vector3(-5f, 14f, 4.37f));
        Add<ScreenMove>(scoreScreen);
        GameObject board = Make("Score Board", parent: scoreScreen);
        // GetController creates the board's controller once and keeps it, so Host reads the same
        // instance the scripts write to.
        scoreBoard = Add<DotMatrix>(board).GetController();
        Add<Example_HelloWorld>(board, e => e.dotMatrix = board.GetComponent<DotMatrix>());
        GameObject side = Make("Sideboard", position: new Vector3(-5f, 10f, -6f));
        sideboard = Add<DotMatrix>(side).GetController();
        Add<SideboardMessages>(side, s => s.dotMatrix = side.GetComponent<DotMatrix>());
        Add<MessageTracker>(side);
        foreach (string name in new[] { "Burst", "Heavy" })
        {
            // The Burst screen is placed at z -3 and the Heavy screen at z 12.
            Add<ScreenMove>(Make(name + " Screen", position: new Vector3(-5f, 12f, name == "Burst" ? -3f : 12f)));
            GameObject label = Make(name + " Text");
            Rend(label, materials[3]);
            Add<ItsLit>(label);
            Make("Confetti", parent: label);
        }

        // The canvas is built after LevelManager exists, because its buttons bind to that
        // instance's methods.
        BuildCanvas(level);

        // Two Dark and two Bright objects, all with the main material.
        foreach (string name in new[] { "Dark", "Dark", "Bright", "Bright" }) Rend(Make(name), materials[0]);
        GameObject dressing = Make("Dressing");
        Rend(dressing, materials[1]);
        Add<CubeMaterial>(dressing);
        Add<HideMessagebox>(dressing);
        GameObject meter = Make("Meter");
        // The meter has two material slots, both starting as the deactivated material.
        Add<Renderer>(meter).sharedMaterials = new[] { materials[3], materials[3] };
        Add<MeterColor>(meter);
        GameObject swatch = Make("Player Swatch");
        Rend(swatch, materials[2]);
        Add<PlayerTexture>(swatch);
    }

    /// <summary>
    /// The rows of the achievement list, in the child order that AllAchievements.PopulateAchievements uses.
    /// </summary>
    private static readonly string[] AchievementNames =
    {
        "JUST STARTING OUT", "WARMING UP", "GOT THE HANG OF IT", "HITTING A GROOVE", "PRETTY GOOD",
        "IMPRESSIVE", "AMAZING", "UNBELIEVABLE", "MILLIONAIRE", "OOPS", "SHARK ATTACK", "WHICH WAY IS LEFT?",
        "CHUMP CHANGE", "DOWN THE DRAIN", "RULE BREAKER", "BIG LOSER", "FISH FOOD", "GET FUNKY",
        "BACK-UP DANCERS", "SHARK CHARMER", "POOR BOMB", "DAMAGE CONTROL", "CAPITALIZE", "SCENIC",
        "TRAVELER", "LONG ROAD", "ASTRONAUT", "HESITANT", "IMPROVEMENT", "SHAKE IT OFF", "CONCENTRATE!",
        "KEEP GOING!", "SURVIVOR", "DELICIOUS", "GLUTTONOUS", "INSATIABLE", "FAVORITE COLOR", "DEDICATION",
        "MEDALIST", "THANK YOU",
    };

    private void BuildCanvas(LevelManager level)
    {
        GameObject canvas = Make("Canvas", "Screen");
        // The four menu buttons are tagged NewUI, and each calls LevelManager directly.
        Clickable(Make("Start Button", "NewUI", canvas), "start", level.StartGame);
        Clickable(Make("Achievements Button", "NewUI", canvas), "achievements", level.OpenAchievements);
        Clickable(Make("Leaderboard Button", "NewUI", canvas), "leaderboard", level.ShowLeaderboard);
        Clickable(Make("How To Button", "NewUI", canvas), "howto", level.OpenHowTo);
        GameObject title = Make("Title", "NewUI", canvas);
        Add<Fader>(title, f => { f.mImage = Add<Image>(title); f.mText = Add<Text>(title, t => t.text = "FRUIT BELT"); });

        GameObject achievements = Make("Achievements Panel", "Achievements", canvas);
        // This nesting, Panel then Scroll then List, is the GetChild(0).GetChild(0) path that
        // GameStatus follows.
        GameObject list = Make("List", parent: Make("Scroll", parent: achievements));
        for (int i = 0; i < AchievementNames.Length; i++)
        {
            GameObject row = Make("Row " + (i + 1), parent: list);
            // The setter runs inside Add before the loop's i moves on, so each row gets its own
            // name. The rows start grey, so none match the unlocked colour until UnlockingText
            // repaints them.
            Add<Text>(row, t => { t.text = AchievementNames[i]; t.color = new Color(0.5f, 0.5f, 0.5f); });
            Add<UnlockingText>(row);
        }
        Clickable(Make("Close", parent: achievements), "close achievements", level.CloseAchievements);
        Clickable(Make("Close", parent: Make("Leaderboard Panel", "Leaderboard", canvas)), "close leaderboard", level.CloseLeaderboard);
        Clickable(Make("Close", parent: Make("How To Panel", "HowToPlay", canvas)), "close howto", level.CloseHowTo);
        // Restart reloads the game scene, which runs BuildGame again and registers a new set of
        // buttons.
        Clickable(Make("Restart Button", "Button", canvas), "restart", () => level.LoadLevel(GameScene));

        foreach (string tag in new[] { "Clock1", "Clock2", "Clock3", "Clock4", "Clock5", "ClockMirror", "ClockSmall", "ClockDance" })
        {
            // One Image per clock tag, each object named after its tag.
            Add<Image>(Make(tag, tag, canvas));
        }
        GameObject timer = Make("Timer", parent: canvas);
        Add<Timer>(timer, t => t.timeText = Add<Text>(Make("Time", parent: timer)));
        GameObject burstTimer = Make("Burst Timer", parent: canvas);
        Add<Image>(burstTimer);
        Add<BurstTimer>(burstTimer, b => b.timeText = Add<Text>(Make("Label", parent: burstTimer)));
        GameObject powerup = Make("Powerup", parent: canvas);
        GameObject powerupLabel = Make("Powerup Label", parent: powerup);
        // GameStatus tells whether a power-up is shown from whether the label object is active.
        Add<PowerupText>(powerup, p => { p.textObject = powerupLabel; p.text = Add<Text>(powerupLabel, t => t.fontSize = 100); });

        GameObject icons = Make("Fruit Icons", parent: canvas);
        Add<FruitIconReset>(icons);
        Add<TriggerSound>(icons, t => { t.sound = Sound(icons, "lane full"); t.sound2 = Sound(icons, "all lanes full"); });
        // Five lane groups of three icons each; GameStatus counts the active icons per group.
        for (int lane = 1; lane <= 5; lane++)
        {
            GameObject laneIcons = Make("Lane" + lane, parent: icons);
            for (int i = 0; i < 3; i++)
            {
                GameObject icon = Make("Icon", parent: laneIcons);
                Add<SpriteRenderer>(icon);
                Add<ScoreboardFruitColor>(icon);
            }
        }

        GameObject musicToggle = Make("Music Toggle", parent: canvas);
        MusicToggle musicT = Add<MusicToggle>(musicToggle, m => { m.musicIcon = Add<Image>(musicToggle); m.musicOn = new Sprite { name = "music on" }; m.musicOff = new Sprite { name = "music off" }; });
        // The button sits on the same object as the toggle script and calls its method.
        Clickable(musicToggle, "music", musicT.ToggleMusic);
        GameObject soundToggle = Make("Sound Toggle", parent: canvas);
        SoundToggle soundT = Add<SoundToggle>(soundToggle, s => { s.soundIcon = Add<Image>(soundToggle); s.soundOn = new Sprite { name = "sound on" }; s.soundOff = new Sprite { name = "sound off" }; });
        Clickable(soundToggle, "sound", soundT.ToggleSound);
    }

    private static GameObject BombPrefab(Material material)
    {
        GameObject bomb = Make("Bomb", "Bomb");
        Add<Travel>(bomb);
        Add<BombAnim>(bomb);
        Add<DestroyPlayer>(bomb);
        Add<ItemKill>(bomb);
        Add<Animator>(bomb);
        Add<Rigidbody>(bomb);
        Rend(bomb, material);
        // The bomb is made an asset so that it serves as a spawn template; the orb and shark below
        // are handled the same way.
        Engine.MakeAsset(bomb);
        return bomb;
    }

    private static GameObject OrbPrefab(Material material)
    {
        GameObject orb = Make("Color Orb", "ColorOrb");
        Rend(orb, material);
        Add<TextureScroll>(orb);
        Add<ColorOrbTravel>(orb);
        Add<ItemKill>(orb);
        Add<FruitDance>(orb);
        Add<Rigidbody>(orb);
        Make("Power Icon", parent: orb);
        Engine.MakeAsset(orb);
        return orb;
    }

    private static GameObject SharkPrefab(Material material)
    {
        GameObject shark = Make("Shark");
        Add<SharkTravel>(shark);
        Add<SharkAnim>(shark);
        Add<SharkColor>(shark);
        Add<SharkDance>(shark);
        Add<DestroyPlayer>(shark);
        Add<TriggerSound>(shark, t => t.sound = Sound(shark, "shark bite"));
        Add<Animator>(shark);
        Add<Rigidbody>(shark);
        Rend(shark, material);
        Engine.MakeAsset(shark);
        return shark;
    }

    private void BuildMenu()
    {
        buttons.Clear();
        // ButtonScene is a private type nested in SceneLoader, so its array and entries are built
        // through reflection.
        Type entryType = typeof(SceneLoader).GetNestedType("ButtonScene", BindingFlags.NonPublic);
        (string label, string scene)[] entries = { ("Runner", GameScene), ("Shooting Gallery", GalleryScene) };
        Array controls = Array.CreateInstance(entryType, entries.Length);
        for (int i = 0; i < entries.Length; i++)
        {
            GameObject go = Make(entries[i].label + " Button");
            Add<Text>(Make("Text", parent: go));
            object entry = Activator.CreateInstance(entryType);
            Serialize(entry, "button", Add<UIButton>(go));
            Serialize(entry, "sceneName", entries[i].scene);
            Serialize(entry, "buttonName", entries[i].label);
            controls.SetValue(entry, i);
        }
        // The filled entry array is written into SceneLoader's non-public controls field.
        Serialize(Add<SceneLoader>(Make("Scene Menu")), "controls", controls);
    }

    private void BuildGallery()
    {
        buttons.Clear();
        // The camera and the gun share the eye point, one unit above the origin.
        Vector3 eye = new Vector3(0f, 1f, 0f);
        GameObject camera = Make("Main Camera", "MainCamera", position: eye);
        Add<Camera>(camera);
        GameObject gun = Make("Gun", position: eye);
        GameObject container = Make("Gun Container", parent: gun, position: eye);
        flare = Add<LineRenderer>(Make("Flare", parent: gun));
        // The ammo bar starts at 5; the status reads AmmoCount from it.
        ammo = Add<ProgressbarAmmo>(Make("Ammo Bar"), a => a.AmmoCount = 5);
        GameObject[] meshes = { Make("Flare Mesh", parent: gun), Make("Flare Mesh", parent: gun) };
        // Both flare meshes start hidden.
        foreach (GameObject mesh in meshes) mesh.SetActive(false);
        ShootingGalleryGun shooter = Add<ShootingGalleryGun>(gun);
        Serialize(shooter, "m_GunAudio", Sound(gun, "shot"));
        Serialize(shooter, "progressbarAmmo", ammo);
        Serialize(shooter, "m_CameraTransform", camera.transform);
        Serialize(shooter, "m_GunContainer", container.transform);
        // The gun end and the gun container are the same transform here.
        Serialize(shooter, "m_GunEnd", container.transform);
        Serialize(shooter, "m_GunFlare", flare);
        Serialize(shooter, "m_FlareParticles", Add<ParticleSystem>(Make("Flare Particles", parent: gun)));
        Serialize(shooter, "m_FlareMeshes", meshes);
        // The targets sit 10 ahead of the eye and 2 to either side. With an unrotated camera,
        // Target A's centre is at about "aim 773 540", because right = -0.2, divided by tan 30° ≈
        // 0.577, gives -0.346 of the 540-pixel half height.
        foreach ((string name, float x) in new[] { ("Target A", -2f), ("Target B", 2f) })
        {
            GameObject target = Make(name, position: new Vector3(x, 1f, 10f));
            // The Targets layer is index 8 in the LayerMask list. Raycast only considers objects
            // with a Rigidbody, which is why each target gets one.
            target.layer = LayerMask.NameToLayer("Targets");
            Add<ShootingTarget>(target);
            Add<Rigidbody>(target);
        }
    }
}
