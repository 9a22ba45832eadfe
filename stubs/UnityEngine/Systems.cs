// A plain stand-in for the Unity engine, not Unity: physics, navigation, animation, sound, settings, input,
// time and GUI, each as plain as the scripts allow. Nothing is rendered or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // A sphere round its transform.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider along the ray; one that holds the ray's origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            var dir = direction.Times(1 / direction.length);
            foreach (var collider in Engine.components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy))
            {
                var toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir);
                float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                float r = collider.radius;
                if (toCentre.length <= r || along < 0 || missSquared > r * r) continue;
                float distance = along - MathF.Sqrt(r * r - missSquared);
                if (distance >= nearest) continue;
                nearest = distance;
                hit.point = origin + dir.Times(distance);
                hit.normal = (hit.point - collider.transform.position).Times(1 / r);
                hit.collider = collider;
            }
            return hit.collider != null;
        }
    }

    // Moves its transform straight toward the destination; there is no navigation mesh.
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool stopped;
        public float stoppingDistance, speed = 3.5f;
        public bool hasPath { get; private set; }

        public Vector3 destination
        {
            get => target;
            set { target = value; hasPath = true; }
        }

        public void Stop(bool stopUpdates) => stopped = true;
        public void Resume() => stopped = false;

        internal void Move(float seconds)
        {
            var toTarget = target - transform.position;
            float left = toTarget.length, step = speed * seconds;
            if (stopped || !hasPath || left <= stoppingDistance) return;
            transform.position = step >= left ? target : transform.position + toTarget.Times(step / left);
        }
    }

    public enum WrapMode { Loop, ClampForever }
    public enum PlayMode { StopAll }
    public enum KeyCode { Escape, Space }

    public class AnimationClip : Object { }
    public class AudioClip : Object { }
    public class Texture2D : Object { }

    public class AnimationState
    {
        public int layer;
        public float speed = 1;
        public WrapMode wrapMode;
    }

    // Plays one clip at a time, which runs until another is played.
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string clipName] =>
            states.TryGetValue(clipName, out var state) ? state : states[clipName] = new AnimationState();

        public void Play(string clipName, PlayMode mode) => playing = clipName;
        public bool IsPlaying(string clipName) => playing == clipName;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
    }

    // Kept as key=value lines in a text file in the working directory.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        // Host side: the stored settings, for the example to show.
        public static Dictionary<string, string> All => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => All.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => All[key] = value;
        public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void Save() => File.WriteAllLines(file, All.Select(p => $"{p.Key}={p.Value}"));

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(file);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        // Host side: the pads the engine reports.
        public static string[] joystickNames = new string[0];

        public static string[] GetJoystickNames() => (string[])joystickNames.Clone();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool anyKeyDown => down.Count > 0;

        // Host side: the key is down during the next frame.
        public static void Press(KeyCode key) => down.Add(key);
    }

    public static class Application
    {
        // Host side: set once the game has asked to quit.
        public static bool hasQuit;

        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
        public static void LoadLevel(string name) => Console.WriteLine("load level " + name);
        public static void LoadLevel(int index) => Console.WriteLine("load level " + index);

        public static void Quit()
        {
            hasQuit = true;
            Console.WriteLine("quit");
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class GUI
    {
        public static int depth;
        public static Color color = new Color(1, 1, 1, 1);
        // Host side: each texture drawn this frame, with its alpha.
        public static readonly List<(Texture2D texture, float alpha)> drawn = new List<(Texture2D, float)>();

        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((image, color.a));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}
