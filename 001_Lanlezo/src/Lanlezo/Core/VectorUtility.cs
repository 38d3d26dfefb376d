namespace Lanlezo.Core
{
    /// <summary>
    /// Started once by App with the statics; this build has nothing for it to set up.
    /// </summary>
    public static class VectorUtility
    {
        public static void Init()
        {
        }
    }
}
