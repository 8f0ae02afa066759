// Stand-in for the Unity engine, not the engine: the UI widgets, the scene manager and the event
// system namespace that the scripts use. Nothing is drawn; a host clicks a button by invoking it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// The alpha that the last cross-fade heads for.
        /// </summary>
        public float targetAlpha = 1f;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => targetAlpha = alpha;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only here so that a script's using directive for this namespace compiles.
    /// </summary>
    public class EventSystem : Behaviour
    {
    }
}
