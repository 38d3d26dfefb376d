// Stand-in for UnityEngine.Random: backed by System.Random, only the members the game calls.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        // Integer range excludes max; with min > max the result lies in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return (int)s_Random.NextInt64(minInclusive, maxExclusive);
            }
            if (minInclusive > maxExclusive)
            {
                return (int)(minInclusive - s_Random.NextInt64(0, (long)minInclusive - maxExclusive));
            }
            return minInclusive;
        }

        // Float range includes both ends.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = s_Random.Next(0x1000001) / (float)0x1000000;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}
