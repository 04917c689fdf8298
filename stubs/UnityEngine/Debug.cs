// Stand-in for Unity's UnityEngine.Debug and UnityEngine.Gizmos (the engine is not rebuilt): the console is standard output; nothing is drawn.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[ERROR] " + (message == null ? "Null" : message.ToString()));
        }

        // 画线只在编辑器里可见，这里什么都不做
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    public static class Gizmos
    {
        private static Color s_Color = Color.white;

        public static Color color { get { return s_Color; } set { s_Color = value; } }

        /// <summary>
        /// Draws nothing; Unity draws this line in the Scene view during OnDrawGizmos.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
