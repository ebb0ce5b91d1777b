// Stand-in for UnityEngine.Random (Unity engine maths: random numbers).
namespace UnityEngine
{
    /// <summary>
    /// Unity's global random generator. InitState(seed) makes the sequence repeat for that seed.
    /// Before any InitState the generator starts from a fixed seed, so headless runs are repeatable.
    /// The numbers are not the same as Unity's.
    /// </summary>
    public static class Random
    {
        private const int DefaultSeed = 12345;
        private const int FloatSteps = 1 << 24;

        private static System.Random s_rng = new System.Random(DefaultSeed);

        public static void InitState(int seed)
        {
            s_rng = new System.Random(seed);
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value => s_rng.Next(0, FloatSteps + 1) / (float)FloatSteps;

        /// <summary>An int from minInclusive up to but not including maxExclusive; minInclusive when max &lt;= min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return s_rng.Next(minInclusive, maxExclusive);
        }

        /// <summary>A float from minInclusive to maxInclusive, both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>A random point inside (or on) a sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
