// Stand-in for the game engine's time, input, screen, log, camera, physics body, resources and
// sound: not the engine, only what the scripts call. The host sets the input and runs the frames.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        /// <summary>Advances with the frames the host runs, not with the wall clock.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        W,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    /// <summary>Input as the host sets it: the pointer, the left button and held keys; no touches.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static Vector3 lastMousePosition;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;

        public static void SetMouseButton(bool down) => held = down;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>"Mouse Y" is the pointer's vertical move since the last frame x 0.1.</summary>
        public static float GetAxis(string axisName) => axisName == "Mouse Y" ? (mousePosition.y - lastMousePosition.y) * 0.1f : 0f;

        internal static void EndFrame()
        {
            wasHeld = held;
            lastMousePosition = mousePosition;
        }

        internal static void Reset()
        {
            held = wasHeld = false;
            mousePosition = lastMousePosition = Vector3.zero;
            keys.Clear();
        }
    }

    public static class Screen
    {
        public static int width => 960;
        public static int height => 540;
    }

    public static class Application
    {
        public static bool isMobilePlatform => false;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active<Camera>(Engine.objects).FirstOrDefault();

        /// <summary>A plain mapping: 100 pixels from the screen's centre are one unit from the camera,
        /// z is the distance ahead.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x - Screen.width * 0.5f) * 0.01f, (position.y - Screen.height * 0.5f) * 0.01f, position.z);
    }

    /// <summary>No gravity and no collisions; the engine moves the body by its velocity each frame.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void ResetInertiaTensor()
        {
        }

        /// <summary>A push over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
    }

    public class Collision
    {
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public static class Resources
    {
        /// <summary>A PNG image under the Resources folder shipped beside the game's code, as a Texture2D;
        /// null when there is none.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            var png = File.ReadAllBytes(file);
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)))
            {
                name = Path.GetFileName(path)
            };
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Drives no device: each clip played writes one line naming it.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("(sound) " + clip.name);
    }
}
