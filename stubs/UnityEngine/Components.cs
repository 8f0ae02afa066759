// Stand-in for the Unity engine, not the engine: the built-in components, assets and services that
// the scripts use. Nothing is drawn or heard; values are stored and read back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    /// <summary>
    /// The host sets the input for one frame; it is cleared after the frame.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static bool mouseDown;
        public static bool mouseHeld;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(string name) => keysDown.Contains(name);

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown);

        internal static void Clear()
        {
            keysDown.Clear();
            mouseDown = false;
            mouseHeld = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 here, while Unity reports the actual window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log.Add(message?.ToString());
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
    }

    /// <summary>
    /// Public fields to and from JSON, through System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
        public Vector2 GetTextureOffset(string property) => offsets.GetValueOrDefault(property);
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.GetValueOrDefault(property);
        public void SetColor(string property, Color color) => colors[property] = color;
        public Color GetColor(string property) => colors.GetValueOrDefault(property);
    }

    /// <summary>
    /// Reading material or materials gives this renderer its own copies the first time.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] shared = new Material[1];
        private bool instanced;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get => shared[0];
            set { shared = new[] { value }; instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set { shared = (Material[])value.Clone(); instanced = false; }
        }

        public Material material
        {
            get => materials[0];
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = shared.Select(m => m == null ? null : new Material(m)).ToArray();
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Nothing is drawn, so the line's points and the particles are not kept.
    /// </summary>
    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Ignores the point, while Unity stores it on the line.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed = 1f;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    /// <summary>
    /// Play starts the source and it plays until stopped; muting silences it without stopping it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public bool mute;
        public float volume = 1f;

        /// <summary>
        /// isPlaying stays true until Stop, while in Unity it turns false when a clip that does not
        /// loop ends, so a played effect counts as playing for good.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Engine.Played(this);
        }

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// A perspective camera looking along its forward, 60 degrees high.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float up = (position.y - Screen.height / 2f) / (Screen.height / 2f) * half;
            float right = (position.x - Screen.width / 2f) / (Screen.height / 2f) * half;
            return new Ray(transform.position, transform.rotation * new Vector3(right, up, 1f));
        }
    }

    public static class LayerMask
    {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Targets" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    /// <summary>
    /// Rays hit the objects that carry a Rigidbody, each a sphere of half the contact distance.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// Each Rigidbody object is hit as a sphere of diameter Engine.ContactDistance, while
        /// Unity's Raycast tests the shapes of colliders and ignores Rigidbody.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (GameObject go in Engine.Scene.Where(g => g.GetComponent<Rigidbody>() != null && ((1 << g.layer) & layerMask) != 0))
            {
                Vector3 toCentre = go.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float radius = Engine.ContactDistance / 2f;
                float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                if (missSquared > radius * radius) continue;
                float distance = along - (float)Math.Sqrt(radius * radius - missSquared);
                if (distance < 0f || distance > best) continue;
                best = distance;
                hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, transform = go.transform };
            }
            return hitInfo.transform != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, ~0);
    }
}
