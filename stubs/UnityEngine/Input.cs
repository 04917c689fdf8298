// Stand-in for Unity's UnityEngine.Input, Touch and TouchPhase (the engine is not rebuilt): keys, the mouse button and touches that the host or a test sets through Frames, with per-frame down/up flags.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ReleaseNext = new HashSet<KeyCode>();
        internal static bool s_MouseHeldNext;
        static bool s_MouseHeld, s_MouseDown, s_MouseUp;
        internal static Vector3 s_MousePosition;
        internal static Vector2[] s_TouchesNext = new Vector2[0];
        static Vector2[] s_PrevTouches = new Vector2[0];
        static Touch[] s_Touches = new Touch[0];

        public static bool GetKey(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        // the frame's input: keys pressed since the last frame are down (and held) now, last frame's keys come up
        internal static void BeginFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_ReleaseNext);
            s_ReleaseNext.Clear();
            s_Down.Clear();
            s_Down.UnionWith(s_PendingDown);
            s_ReleaseNext.UnionWith(s_PendingDown);
            s_PendingDown.Clear();

            s_MouseDown = s_MouseHeldNext && !s_MouseHeld;
            s_MouseUp = !s_MouseHeldNext && s_MouseHeld;
            s_MouseHeld = s_MouseHeldNext;

            Vector2[] now = s_TouchesNext;
            s_Touches = new Touch[now.Length];
            for (int i = 0; i < now.Length; i++)
            {
                Touch t = new Touch();
                t.fingerId = i;
                t.position = now[i];
                if (i >= s_PrevTouches.Length) t.phase = TouchPhase.Began;
                else
                {
                    t.deltaPosition = now[i] - s_PrevTouches[i];
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                }
                s_Touches[i] = t;
            }
            s_PrevTouches = now;
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
        }

        internal static void Reset()
        {
            s_PendingDown.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_ReleaseNext.Clear();
            s_MouseHeldNext = s_MouseHeld = s_MouseDown = s_MouseUp = false;
            s_MousePosition = Vector3.zero;
            s_TouchesNext = new Vector2[0];
            s_PrevTouches = new Vector2[0];
            s_Touches = new Touch[0];
        }
    }
}
