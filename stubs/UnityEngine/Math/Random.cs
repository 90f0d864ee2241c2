// Stand-in for UnityEngine.Random: the engine's static random number source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

        // min..max, both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // min..max-1; min when max <= min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
                return minInclusive;
            return s_Random.Next(minInclusive, maxExclusive);
        }
    }
}
