// Stand-in for the Unity engine's player loop, and the calls that its host makes (loading a scene,
// running game time, feeding touches and keys). Frames are of fixed game time, 0.02 s, one physics
// step each, run as fast as they compute.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static int frame;
        internal static double time;

        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string sceneToLoad;
        static GameObject clicked;

        /// <summary>Called with a scene's name each time it is loaded.</summary>
        public static Action<string> SceneLoaded;

        public static string sceneName { get; private set; }

        /// <summary>Registers the code that builds a scene's objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Replaces the scene at once with the one registered under that name.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("No scene is registered as " + name);
            ClearScene();
            sceneName = name;
            build();
            SceneLoaded?.Invoke(name);
        }

        internal static void RequestScene(string name) { sceneToLoad = name; }

        /// <summary>Runs frames for that span of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary>A touch on the object: it becomes the selected UI object, the mouse button is down
        /// in the next frame, and its Button fires.</summary>
        public static void Click(GameObject target)
        {
            EventSystems.EventSystem.current.Select(target);
            clicked = target;
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;

            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started || !b.enabled || !b.gameObject.Live) continue;
                b.started = true;
                b.Send("Start");
            }

            Input.BeginFrame(clicked != null);
            GameObject touched = clicked;
            clicked = null;
            EventSystems.EventSystem.current.pointerOver = touched != null;
            UI.Button button = touched?.GetComponent<UI.Button>();
            if (button != null && button.interactable) button.onClick.Invoke();

            if (Time.timeScale > 0)
            {
                RunScripts("FixedUpdate");
                Physics2D.Step(FrameTime);
            }
            RunScripts("Update");

            foreach (MonoBehaviour b in Live<MonoBehaviour>(true))
            {
                foreach (Routine r in b.routines.ToList())
                    if (!r.done && r.lastFrame < frame && time >= r.resumeAt - 1e-6) r.Advance();
                b.routines.RemoveAll(r => r.done);
            }

            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.pressed.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static void RunScripts(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && b.enabled && b.gameObject.Live && !b.destroyed) b.Send(message);
        }

        /// <summary>Components of the scene's active objects in the order they were made.</summary>
        internal static List<T> Live<T>(bool inactiveToo = false) where T : Component
        {
            return scene.Where(g => !g.destroyed && (inactiveToo || g.activeInHierarchy))
                .SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
        }

        internal static IEnumerable<GameObject> SceneObjectsNewestFirst()
        {
            for (int i = scene.Count - 1; i >= 0; i--)
                if (!scene[i].destroyed && scene[i].activeInHierarchy) yield return scene[i];
        }

        internal static void ScheduleDestroy(Object target, float delay) { destroys.Add((target, time + delay)); }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) Remove(c);
                go.destroyed = true;
                scene.Remove(go);
            }
            else if (target is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                Remove(c);
            }
        }

        static void Remove(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) b.StopAllCoroutines();
        }

        static void ClearScene()
        {
            foreach (GameObject go in scene.ToList()) DestroyNow(go);
            scene.Clear();
            destroys.Clear();
            Physics2D.Reset();
            EventSystems.EventSystem.current.Select(null);
        }

        /// <summary>Clears the scene, time scale and input, for a fresh start.</summary>
        public static void Reset()
        {
            ClearScene();
            Input.pressed.Clear();
            sceneToLoad = null;
            clicked = null;
            Time.timeScale = 1;
            sceneName = null;
        }
    }
}
