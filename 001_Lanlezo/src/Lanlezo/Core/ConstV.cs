namespace Lanlezo.Core
{
    /// <summary>
    /// Keys the app stores its settings under.
    /// </summary>
    public static class ConstV
    {
        public const string KeyLanguage = "Language";
    }
}
