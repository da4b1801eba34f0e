// Stand-in for UnityEngine.Random: plain math, no engine.
using System;

namespace UnityEngine
{
    public static class Random
    {
        const int DefaultSeed = 12345;
        const int Steps = 1 << 24;

        static System.Random rng = new System.Random(DefaultSeed);
        static int lastSeed = DefaultSeed;

        // Each run starts from the same seed, so a run does not depend on the runs before it.
        internal static void Reset() { InitState(DefaultSeed); }

        public static void InitState(int seed)
        {
            lastSeed = seed;
            rng = new System.Random(seed);
        }

        public static int seed
        {
            get => lastSeed;
            set => InitState(value);
        }

        // Inclusive of both 0 and 1, like Unity.
        public static float value => rng.Next(0, Steps + 1) / (float)Steps;

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return (int)(minInclusive + rng.NextInt64((long)maxExclusive - minInclusive));
            if (minInclusive > maxExclusive) return (int)(minInclusive - rng.NextInt64((long)minInclusive - maxExclusive));
            return minInclusive;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = (float)(rng.NextDouble() * 2.0 * Math.PI);
                float radius = MathF.Sqrt(value);
                return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
            }
        }
    }
}
