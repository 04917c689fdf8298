// Stand-in for Unity's UnityEngine.Random (the engine is not rebuilt): Unity's ranges backed by System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // 测试可用固定种子
        public static void InitState(int seed)
        {
            // Same seed gives other numbers than Unity's own generator.
            rng = new System.Random(seed);
        }

        // [0, 1] 含两端
        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }

        // float：min 和 max 都可能取到
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // int：不含 max；min == max 时返回 min；max < min 时取 (max, min]
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return min + rng.Next(max - min);
            }
            if (max < min)
            {
                return max + 1 + rng.Next(min - max);
            }
            return min;
        }
    }
}
