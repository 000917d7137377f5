// Stand-in for the Standard Assets touch input (UnityStandardAssets.CrossPlatformInput): an on-screen
// stick and the virtual axes it drives. Small and real, written from how src/ calls it.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }

        internal static void SetAxis(string name, float value) { axes[name] = value; }
    }

    /// <summary>The stick: while it is held, delta is its position (each axis from -1 to 1) every
    /// frame, and the Horizontal and Vertical axes follow it.</summary>
    public class Joystick : MonoBehaviour
    {
        public Vector3 delta;
        Vector2 held;

        /// <summary>A touch holds the stick at x, y; (0, 0) lets it go.</summary>
        public void Hold(float x, float y)
        {
            held = new Vector2(Mathf.Clamp(x, -1, 1), Mathf.Clamp(y, -1, 1));
            delta = held;
            CrossPlatformInputManager.SetAxis("Horizontal", held.x);
            CrossPlatformInputManager.SetAxis("Vertical", held.y);
        }

        /// <summary>A stick that comes up is let go.</summary>
        void OnEnable() { Hold(0, 0); }

        void Update()
        {
            if (held != Vector2.zero) delta = held;
        }
    }
}
