// Stand-in for the Unity engine's services that src/ calls: time, screen, input, saved preferences,
// resources, camera, animator, audio, sprites and the debug log. Plain replacements: nothing is
// drawn and nothing is heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's 0.02 s times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;

        internal static void BeginFrame(bool touched)
        {
            down = new HashSet<KeyCode>(pressed);
            mouseDown = touched;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    /// <summary>Kept in memory; Save writes them to a file (one "key&lt;TAB&gt;type&lt;TAB&gt;value" line
    /// each, type i, f or s) that the next start reads again.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file: $PLAYERPREFS_FILE, else PlayerPrefs.txt in the working folder.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                        : parts[1] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture)
                        : (object)parts[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                }
                return values;
            }
        }

        /// <summary>Forgets what is in memory, so the file is read again.</summary>
        public static void Reload() { values = null; }

        public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(v => v.Key, StringComparer.Ordinal); } }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            File.WriteAllLines(path, All.Select(v =>
                v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
                + (v.Value is string s ? s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")
                    : Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }
    }

    /// <summary>Serves the prefabs, sprites and clips that the program registers.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        /// <summary>Registers assets under a path; a registered GameObject leaves the scene and becomes a prefab.</summary>
        public static void Register(string path, params Object[] items)
        {
            foreach (Object item in items)
            {
                if (item is GameObject go) MakeAsset(go);
                if (!assets.TryGetValue(path, out List<Object> list)) assets[path] = list = new List<Object>();
                list.Add(item);
            }
        }

        static void MakeAsset(GameObject go)
        {
            go.asset = true;
            Engine.scene.Remove(go);
            foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            return assets.TryGetValue(path, out List<Object> list) ? list.FirstOrDefault(type.IsInstanceOfType) : null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out List<Object> list) ? list.OfType<T>().ToArray() : new T[0];
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).LastOrDefault(c => c != null); }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps the state last played; no frames are drawn.</summary>
    public class Animator : Behaviour
    {
        string state = "";

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>No sound is made; a one-shot counts as playing for its clip's length.</summary>
    public class AudioSource : Behaviour
    {
        double playingUntil = double.MinValue;

        public bool playOnAwake = true;
        public bool mute;
        public bool isPlaying { get { return Engine.time < playingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) playingUntil = Math.Max(playingUntil, Engine.time + clip.length);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Font : Object { }

    public enum TextAnchor { MiddleCenter }

    public static class Debug
    {
        /// <summary>Where log lines go; the console by default.</summary>
        public static Action<string> output = Console.WriteLine;

        public static void Log(object message) { output(Convert.ToString(message, CultureInfo.InvariantCulture)); }

        public static void LogException(Exception exception) { output(exception.ToString()); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
