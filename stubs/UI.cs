// Stand-in for the game engine's UI, event and scene-loading types: not the engine, only what the
// scripts call. Nothing is drawn; the host reads what is shown.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        /// <summary>A listener that throws is logged, as the engine does, and the rest still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction listener in listeners?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    listener();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public Image image => GetComponent<Image>();
    }

    /// <summary>The value is kept within 0..maxValue.</summary>
    public class Slider : Component
    {
        public float maxValue = 1f;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0f, maxValue);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
