// Stand-in for the Unity engine's 2D physics: plain bodies moved by velocity, forces and drag, and
// colliders that report the start of an overlap. No bounce and no push-apart. Written from how src/
// calls it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only ForceMode2D.Force exists here. AddRelativeForce ignores its mode argument and always
    /// adds the force as it stands.
    /// </summary>
    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        Vector2 force;
        Vector2? movedTo;
        Vector3 movedFrom;

        public Vector2 velocity;
        public float angularVelocity, angularDrag, drag, gravityScale = 1;
        public bool freezeRotation, isKinematic;

        /// <summary>Setting it moves the object at the next physics step, unless the object is moved
        /// before then.</summary>
        public Vector2 position
        {
            get { return movedTo.HasValue && transform.position == movedFrom ? movedTo.Value : (Vector2)transform.position; }
            set { movedTo = value; movedFrom = transform.position; }
        }

        /// <summary>
        /// The position argument is ignored, so no torque is added. Unity also turns the body when
        /// the force is applied off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) { this.force += force; }

        /// <summary>Adds a force given in the body's own facing.</summary>
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) { force += (Vector2)(transform.rotation * relativeForce); }

        internal void Step(float dt)
        {
            Vector2 at = position;
            if (!isKinematic)
            {
                // Gravity, mass, angular velocity, angular drag and freezeRotation are never
                // applied here, so gravityScale has no effect and forces act as if the mass were
                // 1. Unity pulls dynamic bodies down by gravity times gravityScale and divides
                // forces by mass.
                velocity = (velocity + force * dt) * (1 / (1 + drag * dt));
                at += velocity * dt;
            }
            transform.position = new Vector3(at.x, at.y, transform.position.z);
            movedTo = null;
            force = Vector2.zero;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The world outline as a convex polygon, or a circle when radius &gt; 0.</summary>
        internal abstract Vector2[] Outline(out Vector2 centre, out float radius);

        internal Vector2 Centre { get { Outline(out Vector2 centre, out float _); return centre; } }

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        protected Vector2[] Box(Vector2 offset, Vector2 size, out Vector2 centre)
        {
            float hx = size.x / 2, hy = size.y / 2;
            centre = transform.TransformPoint(offset);
            return new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }
                .Select(c => (Vector2)transform.TransformPoint(offset + c)).ToArray();
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public Bounds bounds { get { return new Bounds { center = Centre }; } }

        internal override Vector2[] Outline(out Vector2 centre, out float radius)
        {
            radius = 0;
            return Box(offset, size, out centre);
        }
    }

    /// <summary>Stands as a unit box: there is no sprite outline to trace.</summary>
    public class PolygonCollider2D : Collider2D
    {
        internal override Vector2[] Outline(out Vector2 centre, out float radius)
        {
            radius = 0;
            return Box(Vector2.zero, new Vector2(1, 1), out centre);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 offset;

        internal override Vector2[] Outline(out Vector2 centre, out float worldRadius)
        {
            centre = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            worldRadius = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            return null;
        }
    }

    public struct ContactPoint2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>Names a layer, as the project's settings do.</summary>
        public static void SetLayerName(int layer, string name) { layers[name] = layer; }

        public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (collider1 is null || collider2 is null) return;
            if (ignore) { ignoredPairs.Add((collider1, collider2)); ignoredPairs.Add((collider2, collider1)); }
            else { ignoredPairs.Remove((collider1, collider2)); ignoredPairs.Remove((collider2, collider1)); }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        /// <summary>The nearest collider that the segment meets; a segment that starts inside one meets it there.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var best = new RaycastHit2D();
            float bestFraction = float.MaxValue;
            foreach (Collider2D c in ActiveColliders())
            {
                // The default mask of -1 lets every layer through. Unity's default for Linecast
                // leaves out the Ignore Raycast layer.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2[] outline = c.Outline(out Vector2 centre, out float radius);
                float fraction = outline == null ? SegmentCircle(start, end, centre, radius) : SegmentPolygon(start, end, outline);
                if (fraction < bestFraction)
                {
                    bestFraction = fraction;
                    best = new RaycastHit2D { collider = c, point = start + (end - start) * fraction };
                }
            }
            return best;
        }

        internal static void Reset()
        {
            ignoredPairs.Clear();
            touching.Clear();
        }

        /// <summary>One physics step: bodies move, then each pair that begins to overlap is reported.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>()) body.Step(dt);

            List<Collider2D> colliders = ActiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.Body, bodyB = b.Body;
                    // Every pair with at least one body is tested, including kinematic against
                    // kinematic. By default Unity makes no contacts between two kinematic bodies.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    if (ignoredPairs.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            }
            touching = now;
            // Only the start of an overlap is reported. Unity also sends Stay and Exit messages
            // for triggers and collisions, and none are ever sent here.
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Notify(a.gameObject, "OnTriggerEnter2D", b);
                    Notify(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Notify(a.gameObject, "OnCollisionEnter2D", Contact(b));
                    Notify(b.gameObject, "OnCollisionEnter2D", Contact(a));
                }
            }
        }

        static Collision2D Contact(Collider2D other)
        {
            return new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { collider = other } } };
        }

        /// <summary>Disabled scripts get the message too.</summary>
        static void Notify(GameObject target, string message, object argument)
        {
            if (!target.Live) return;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                if (!script.destroyed) script.Send(message, argument);
        }

        static List<Collider2D> ActiveColliders()
        {
            return Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2[] pa = a.Outline(out Vector2 ca, out float ra), pb = b.Outline(out Vector2 cb, out float rb);
            if (pa == null && pb == null) return Vector2.Distance(ca, cb) <= ra + rb;
            if (pa == null) return CirclePolygon(ca, ra, pb);
            if (pb == null) return CirclePolygon(cb, rb, pa);
            return !Separated(pa, pb) && !Separated(pb, pa);
        }

        static bool Separated(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                Vector2 edge = a[(i + 1) % a.Length] - a[i];
                var axis = new Vector2(-edge.y, edge.x);
                float minA = a.Min(p => Dot(p, axis)), maxA = a.Max(p => Dot(p, axis));
                float minB = b.Min(p => Dot(p, axis)), maxB = b.Max(p => Dot(p, axis));
                if (maxA < minB || maxB < minA) return true;
            }
            return false;
        }

        static bool CirclePolygon(Vector2 centre, float radius, Vector2[] polygon)
        {
            if (Inside(centre, polygon)) return true;
            for (int i = 0; i < polygon.Length; i++)
                if (DistanceToSegment(centre, polygon[i], polygon[(i + 1) % polygon.Length]) <= radius) return true;
            return false;
        }

        static bool Inside(Vector2 point, Vector2[] polygon)
        {
            bool positive = false, negative = false;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                float cross = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);
                if (cross > 0) positive = true;
                if (cross < 0) negative = true;
            }
            return !(positive && negative);
        }

        static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float lengthSquared = Dot(ab, ab);
            float t = lengthSquared == 0 ? 0 : Mathf.Clamp(Dot(p - a, ab) / lengthSquared, 0, 1);
            return Vector2.Distance(p, a + ab * t);
        }

        static float SegmentPolygon(Vector2 start, Vector2 end, Vector2[] polygon)
        {
            if (Inside(start, polygon)) return 0;
            float best = float.MaxValue;
            Vector2 d = end - start;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 a = polygon[i], e = polygon[(i + 1) % polygon.Length] - a;
                float denominator = Cross(d, e);
                if (denominator == 0) continue;
                float t = Cross(a - start, e) / denominator, u = Cross(a - start, d) / denominator;
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1 && t < best) best = t;
            }
            return best;
        }

        static float SegmentCircle(Vector2 start, Vector2 end, Vector2 centre, float radius)
        {
            Vector2 d = end - start, f = start - centre;
            float c = Dot(f, f) - radius * radius;
            if (c <= 0) return 0;
            float a = Dot(d, d), b = 2 * Dot(f, d), discriminant = b * b - 4 * a * c;
            if (a == 0 || discriminant < 0) return float.MaxValue;
            float t = (-b - (float)Math.Sqrt(discriminant)) / (2 * a);
            return t >= 0 && t <= 1 ? t : float.MaxValue;
        }

        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
    }
}
