// Stand-in for Unity's Random (headless; see README). Seeded with a fixed seed so runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        public const int DefaultSeed = 12345;
        private const int Steps = 1 << 24;
        private static System.Random Generator = new System.Random(DefaultSeed);

        public static void InitState(int seed)
        {
            Generator = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return Generator.Next(Steps + 1) / (float)Steps; }
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // The upper bound is left out; with max < min the result lies in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                return (int)(minInclusive + (long)(Generator.NextDouble() * ((long)maxExclusive - minInclusive)));
            }
            return (int)(minInclusive - (long)(Generator.NextDouble() * ((long)minInclusive - maxExclusive)));
        }
    }
}
