namespace Lanlezo.Core
{
    /// <summary>
    /// Started once by App with the statics; this build has nothing for it to set up.
    /// </summary>
    public static class RegisterFacade
    {
        public static void Regist()
        {
        }
    }
}
