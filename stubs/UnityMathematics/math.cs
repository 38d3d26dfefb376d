// Stand-in for Unity.Mathematics' math: only the functions the game calls.
#pragma warning disable CS8981 // Unity.Mathematics names its class in lower case
namespace Unity.Mathematics
{
    public static class math
    {
        public static float clamp(float x, float a, float b) => System.Math.Max(a, System.Math.Min(b, x));
    }
}
