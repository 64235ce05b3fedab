// Stand-in for the Unity engine: time, dice, screen, input, GUI, physics queries, levels, saved prefs and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives scripts fixed-step time, seeded dice, a fixed screen, and input that the host sets
    /// through heldKeys, mouseHeld and touchPoints; NextFrame and EndFrame turn that input into
    /// key-down and key-up lists, touch phases and smoothed axes, GUI calls only record what would
    /// be drawn, and PlayerPrefs keeps ints in a text file.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 here, where Unity measures each frame's real time.
        /// </summary>
        public static float deltaTime { get { return 1 / 60f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random dice = new System.Random();

        public static int seed { set { dice = new System.Random(value); } }

        // The maximum is left out.
        public static int Range(int min, int max) { return max > min ? dice.Next(min, max) : min; }

        // Both ends may come up.
        public static float Range(float min, float max) { return min + (float)(dice.Next(0, 1 << 24) / (double)((1 << 24) - 1)) * (max - min); }
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class SystemInfo
    {
        // This machine's unless the host names another.
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
    }

    /// <summary>
    /// These values count up from 0 in this order and are not Unity's numbers; NameOf depends on
    /// this order.
    /// </summary>
    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly string[] names = { "", "space", "escape", "left shift", "right shift", "up", "down", "left", "right" };
        static readonly HashSet<string> was = new HashSet<string>();
        static bool mouseWas;
        static readonly List<Vector2> touchesWere = new List<Vector2>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // What the host holds down for the coming frames: keys by Unity's names, mouse button 0 and touches.
        public static readonly HashSet<string> heldKeys = new HashSet<string>();
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static readonly List<Vector2> touchPoints = new List<Vector2>();

        public static Touch[] touches { get; private set; } = new Touch[0];
        internal static readonly List<string> keysDown = new List<string>(), keysUp = new List<string>();

        public static string NameOf(KeyCode key)
        {
            return key >= KeyCode.A && key <= KeyCode.Z ? key.ToString().ToLower() : names[Math.Max(0, key - KeyCode.Z)];
        }

        public static KeyCode KeyOf(string name)
        {
            for (KeyCode k = KeyCode.None; k <= KeyCode.RightArrow; k++) if (NameOf(k) == name) return k;
            return KeyCode.None;
        }

        public static bool anyKey { get { return heldKeys.Count > 0 || mouseHeld; } }
        public static bool GetKey(string name) { return heldKeys.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(NameOf(key)); }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(NameOf(key)); }
        public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
        /// <summary>
        /// Only "Jump", read from space, answers; any other name reads false, where Unity answers
        /// every button set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey("space"); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWas; }

        // -1, 0 or 1 from the arrow keys.
        public static float GetAxisRaw(string axisName)
        {
            // Any axis name other than "Horizontal" reads the up and down arrows; Unity's default
            // axes also take WASD.
            string neg = axisName == "Horizontal" ? "left" : "down", pos = axisName == "Horizontal" ? "right" : "up";
            return (GetKey(pos) ? 1 : 0) - (GetKey(neg) ? 1 : 0);
        }

        // Follows the raw axis at 3 units a second, and snaps to 0 when it turns round, as Unity's default axes do.
        public static float GetAxis(string axisName)
        {
            float v;
            axes.TryGetValue(axisName, out v);
            return v;
        }

        internal static void NextFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            keysDown.AddRange(heldKeys.Where(k => !was.Contains(k)));
            keysUp.AddRange(was.Where(k => !heldKeys.Contains(k)));
            // Touches are only Began or Stationary; a lifted finger simply disappears, with no
            // Ended phase as Unity gives.
            touches = touchPoints.Select((p, i) => new Touch { fingerId = i, position = p, phase = touchesWere.Contains(p) ? TouchPhase.Stationary : TouchPhase.Began }).ToArray();
            foreach (string axis in new[] { "Horizontal", "Vertical" })
            {
                float raw = GetAxisRaw(axis), v = GetAxis(axis), step = 3 * Time.deltaTime;
                if (raw * v < 0) v = 0;
                axes[axis] = raw == 0 ? Mathf.Sign(v) * Math.Max(0, Mathf.Abs(v) - step) : Mathf.Clamp(v + raw * step, -1, 1);
            }
        }

        internal static void EndFrame()
        {
            was.Clear();
            was.UnionWith(heldKeys);
            mouseWas = mouseHeld;
            touchesWere.Clear();
            touchesWere.AddRange(touchPoints);
        }
    }

    public enum EventType { KeyDown, KeyUp, Repaint }

    public sealed class Event
    {
        public EventType type;
        public KeyCode keyCode;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public static Event current { get; internal set; }
    }

    public static class GUI
    {
        // Drawing counts only in the repaint event, as in Unity.
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint) Engine.drawn.Add(text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (Event.current.type == EventType.Repaint) Engine.drawn.Add(image.name);
        }
    }

    public static class Physics
    {
        // The nearest collider the ray enters within maxDistance; a collider the ray starts inside is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 oc = c.transform.position - ray.origin;
                // Every collider is tested as a sphere of its radius about its transform's
                // position.
                float along = Vector3.Dot(oc, ray.direction), off2 = Vector3.Dot(oc, oc) - along * along, r2 = c.radius * c.radius;
                if (oc.magnitude <= c.radius || along < 0 || off2 > r2) continue;
                float d = along - Mathf.Sqrt(r2 - off2);
                if (d <= maxDistance && d < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = d, point = ray.origin + ray.direction * d, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        internal static string levelToLoad;
        internal static bool quitting;

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void Quit() { quitting = true; }
    }

    // Kept in a file, written at each change, so that values outlive the program.
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values()
        {
            if (values == null)
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
