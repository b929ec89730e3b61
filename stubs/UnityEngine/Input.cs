// Stand-in for UnityEngine.Input, Touch, Gyroscope, KeyCode: what the program reads is what FrameRunner was given
// (the start program or a test); no device is read.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }

        public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
            tapCount = 1;
        }
    }

    /// <summary>
    /// Only these few key codes are defined in this stub, with Unity's numbers; Unity's enum has
    /// many more.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public static class Input
    {
        private static Touch[] sTouches = new Touch[0];
        private static Vector3 sMousePosition;
        private static bool sMouseDown, sMouseWasDown;
        private static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> sKeysBefore = new HashSet<KeyCode>();
        private static readonly Gyroscope sGyro = new Gyroscope();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Gyroscope gyro { get { return sGyro; } }

        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
        public static int touchCount { get { return sTouches.Length; } }

        public static Vector3 mousePosition { get { return sMousePosition; } }

        /// <summary>
        /// Only button 0 is ever reported, here and by the Down and Up queries below; Unity also
        /// reports buttons 1 and 2 (right and middle).
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && sMouseDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown && !sMouseWasDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !sMouseDown && sMouseWasDown; }

        public static bool GetKeyUp(KeyCode key) { return !sKeys.Contains(key) && sKeysBefore.Contains(key); }

        internal static void SetTouches(Touch[] touches)
        {
            sTouches = touches ?? new Touch[0];
        }

        internal static void SetMouse(Vector3 position, bool down)
        {
            sMousePosition = position;
            sMouseDown = down;
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down) sKeys.Add(key);
            else sKeys.Remove(key);
        }

        // after a frame, touches that ended are gone and the others stand still; key and button edges last a frame
        internal static void EndFrame()
        {
            List<Touch> left = new List<Touch>();
            foreach (Touch t in sTouches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch s = t;
                s.phase = TouchPhase.Stationary;
                s.deltaPosition = Vector2.zero;
                left.Add(s);
            }
            sTouches = left.ToArray();
            sMouseWasDown = sMouseDown;
            sKeysBefore.Clear();
            sKeysBefore.UnionWith(sKeys);
        }

        internal static void Reset()
        {
            sTouches = new Touch[0];
            sMousePosition = Vector3.zero;
            sMouseDown = sMouseWasDown = false;
            sKeys.Clear();
            sKeysBefore.Clear();
            multiTouchEnabled = true;
        }
    }
}
