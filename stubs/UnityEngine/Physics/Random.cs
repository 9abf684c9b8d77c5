// Stand-in for UnityEngine.Random (plain, for running the game's scripts off-engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's random numbers from one seeded generator. It starts from a fixed seed (and again at every
    /// UnityStandIn.Host.Reset), so a run can be repeated.
    /// </summary>
    public static class Random
    {
        const int Seed = 12345;
        static System.Random rng = new System.Random(Seed);

        static Random()
        {
            UnityStandIn.Host.Resetting += delegate { rng = new System.Random(Seed); };
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

        /// <summary>An int from min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            // Reversed bounds: Unity then answers from (max, min].
            return minInclusive - rng.Next(0, minInclusive - maxExclusive);
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }
}
