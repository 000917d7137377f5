// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines): a plain replacement that lets the scripts of src/ run as the
// engine runs them, written from how src/ calls it. The player loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>Removes the object or component at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null)) Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Clones a prefab with its children and components, named "Name(Clone)".</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = GameObject.CloneTree((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Awaken();
            return copy;
        }

        /// <summary>Objects of the scene, newest first; disabled components are included.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjectsNewestFirst())
            {
                if (type == typeof(GameObject)) found.Add(go);
                else found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub only stores the flag. Unity's SetActive also sends OnEnable or OnDisable to
        /// the behaviours of the object and its children when their hierarchy activity changes.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T) == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(typeof(T))) MakeRectTransform();
            if (typeof(Transform).IsAssignableFrom(typeof(T))) return (T)(Component)transform;
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Only OnEnable is sent here, while Unity's AddComponent calls Awake and then OnEnable
            // before it returns.
            if (component is MonoBehaviour behaviour && Live) behaviour.Send("OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole in this stub, while Unity's GameObject.Find reads a name
            // containing '/' as a path through the hierarchy.
            return Engine.SceneObjectsNewestFirst().FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub, unlike Unity, which throws for a
            // tag that is not defined.
            return Engine.SceneObjectsNewestFirst().Where(g => g.tag == tag).ToArray();
        }

        internal bool Live { get { return !asset && !destroyed && activeInHierarchy; } }

        /// <summary>UI objects carry a RectTransform in place of the plain Transform.</summary>
        void MakeRectTransform()
        {
            if (transform is RectTransform) return;
            Transform old = transform;
            var rect = new RectTransform
            {
                gameObject = this, localPosition = old.localPosition, localRotation = old.localRotation,
                localScale = old.localScale, parentTransform = old.parentTransform,
            };
            rect.children.AddRange(old.children);
            foreach (Transform child in rect.children) child.parentTransform = rect;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            components[components.IndexOf(old)] = rect;
            transform = rect;
        }

        internal static GameObject CloneTree(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform) copy.MakeRectTransform();
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children.ToList())
                CloneTree(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>A new object in the scene enables its behaviours, children included.</summary>
        internal void Awaken()
        {
            if (!Live) return;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b && b.enabled) b.Send("OnEnable");
            foreach (Transform child in transform.children.ToList()) child.gameObject.Awaken();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// MemberwiseClone copies fields as they are, so a field that points into the copied prefab
        /// still points at the original after Instantiate. Unity redirects such references to the
        /// matching clones.
        /// </summary>
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && gameObject.Live) b.Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { iterator = routine };
            routines.Add(r);
            r.Advance();
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            foreach (Routine r in routines) r.done = true;
            routines.Clear();
        }

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }

        static readonly Dictionary<(Type, string), System.Reflection.MethodInfo> methods = new Dictionary<(Type, string), System.Reflection.MethodInfo>();

        /// <summary>Calls the script's message method, if it has one; an exception is logged and play goes on.</summary>
        internal void Send(string message, object argument = null)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: resumes at the first frame whose scaled time reaches its wait.</summary>
    internal sealed class Routine
    {
        internal IEnumerator iterator;
        internal bool done;
        internal double resumeAt;
        internal int lastFrame;

        internal void Advance()
        {
            lastFrame = Engine.frame;
            bool more;
            try { more = iterator.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { done = true; return; }
            // Every yielded value except WaitForSeconds counts as a zero-second wait here, a
            // Coroutine included. Unity holds a routine that yields a Coroutine until that one has
            // finished.
            resumeAt = Engine.time + (iterator.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value is null || value.destroyed ? null : value;
                if (parentTransform != null) parentTransform.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are matched, by whole name. Unity's Transform.Find also accepts a
        /// path such as "a/b" that reaches grandchildren.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name && !c.destroyed); }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
