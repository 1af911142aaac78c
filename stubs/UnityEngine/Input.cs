// Stand-in for Unity's input (UnityEngine): keys, axes, buttons, tilt and touches, all set by the
// host through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these three keys exist here; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { None, Escape, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> typed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch? finger;

        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get; private set; } = new Touch[0];

        /// <summary>True in the frame after the key is typed.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis never set gives 0 here, while Unity throws an ArgumentException for an axis its
        /// input manager does not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        /// <summary>A button is held while its axis is not 0.</summary>
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;

        internal static void Touch(Vector2 position) =>
            finger = new Touch { position = position, phase = finger == null ? TouchPhase.Began : TouchPhase.Moved };

        internal static void Untouch()
        {
            if (finger is Touch t) finger = new Touch { position = t.position, phase = TouchPhase.Ended };
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(typed);
            typed.Clear();
            touches = finger is Touch t ? new[] { t } : new Touch[0];
        }

        internal static void EndFrame()
        {
            if (finger is Touch t)
                finger = t.phase == TouchPhase.Ended ? null : new Touch { position = t.position, phase = TouchPhase.Stationary };
        }

        internal static void Clear()
        {
            typed.Clear();
            down.Clear();
            axes.Clear();
            finger = null;
            touches = new Touch[0];
            acceleration = Vector3.zero;
        }
    }
}
