// Stand-in for Unity's UnityEngine.Input and Touch (the engine is not rebuilt): keys, the mouse button and touches that the host or a test sets through Frames, with per-frame key down/up flags.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_ReleaseNext = new HashSet<KeyCode>();
        internal static bool s_MouseHeldNext;
        static bool s_MouseHeld;
        internal static Vector3 s_MousePosition;
        internal static Vector2[] s_TouchesNext = new Vector2[0];
        static Touch[] s_Touches = new Touch[0];

        /// <summary>
        /// A key reads as held only in the frame it goes down, so GetKey answers the same as
        /// GetKeyDown here. Unity keeps GetKey true for every frame the key stays pressed.
        /// </summary>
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

        /// <summary>
        /// Only button 0 can read as held in this stub. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseHeld;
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

            s_MouseHeld = s_MouseHeldNext;

            s_Touches = new Touch[s_TouchesNext.Length];
            for (int i = 0; i < s_Touches.Length; i++)
            {
                s_Touches[i].position = s_TouchesNext[i];
            }
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
        }

        internal static void Reset()
        {
            s_PendingDown.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_ReleaseNext.Clear();
            s_MouseHeldNext = s_MouseHeld = false;
            s_MousePosition = Vector3.zero;
            s_TouchesNext = new Vector2[0];
            s_Touches = new Touch[0];
        }
    }
}
