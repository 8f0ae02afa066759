using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host example as a player would, and places items where a test needs them.
/// </summary>
internal sealed class Play
{
    public readonly Host host;
    public readonly string dir;

    public Play(string scene = Host.GameScene, string dir = null, int seed = 1)
    {
        this.dir = dir ?? NewDir();
        UnityEngine.Random.InitState(seed);
        host = new Host(this.dir, scene);
    }

    public static string NewDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"))).FullName;

    public string Run(string command) => host.Run(command);

    /// <summary>
    /// Presses Start; unless asked, the spawner is then switched off so that only placed items come.
    /// </summary>
    public void Start(bool spawning = false)
    {
        Run("start");
        Get<SpawnManager>("Spawn").enabled = spawning;
    }

    public static T Get<T>(string tag) => GameObject.FindWithTag(tag).GetComponent<T>();

    public static GameObject PlayerObject => GameObject.FindWithTag("Player");
    public static PlayerCollision Player => Get<PlayerCollision>("Player");
    public static ScoreUpdater Score => Get<ScoreUpdater>("ScoreCheck");
    public static MaterialManager Materials => Get<MaterialManager>("MaterialManager");
    public static SpawnManager Spawner => Get<SpawnManager>("Spawn");

    /// <summary>
    /// A fruit of the given colour reaches the player: it is made from the spawner's prefab, lets its
    /// Start roll, is set to the colour, then put on the player for one frame.
    /// </summary>
    public TextureScroll Fruit(int colour, bool super = false, bool power = false)
    {
        Transform orb = Object.Instantiate(Spawner.colorOrb, new Vector3(-40f, 5f, 0f), Quaternion.Euler(0f, 0f, 0f));
        host.Frames(1);
        TextureScroll fruit = orb.GetComponent<TextureScroll>();
        orb.name = super ? "Super Fruit" : "Color Orb";
        fruit.rollNum = colour;
        fruit.power = power;
        orb.position = PlayerObject.transform.position;
        host.Frames(1);
        return fruit;
    }

    /// <summary>
    /// A bomb or shark from the spawner's prefab, put on the player (or elsewhere).
    /// </summary>
    public GameObject Place(Transform prefab, Vector3? at = null)
        => Object.Instantiate(prefab, at ?? PlayerObject.transform.position, Quaternion.Euler(0f, 0f, 0f)).gameObject;

    public static int Count(string status, string item) => status.Split(new[] { "| " }, StringSplitOptions.None)
        .Where(p => p.StartsWith("popups")).SelectMany(p => p.Substring(7).Split(", ")).Count(p => p.Trim() == item);
}
