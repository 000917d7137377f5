// Stand-in for the Unity engine's UI (Text, Image, Button), its event system and scene manager:
// plain replacements, written from how src/ calls them. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>A listener whose target was destroyed is skipped.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                if (!(call.Target is Object target) || target != null) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem
    {
        GameObject selected;
        internal bool pointerOver;

        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject { get { return selected; } }

        /// <summary>True in the frame of a touch.</summary>
        public bool IsPointerOverGameObject() { return pointerOver; }

        internal void Select(GameObject target) { selected = target; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine.UI
{
    public class Text : EventSystems.UIBehaviour
    {
        public string text = "";
        public Color32 color = new Color32(255, 255, 255, 255);
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
    }

    public class Button : EventSystems.UIBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
