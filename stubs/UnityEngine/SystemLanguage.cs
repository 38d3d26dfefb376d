// Stand-in for UnityEngine.SystemLanguage: the languages the game's locale data names.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Arabic, ChineseSimplified, ChineseTraditional, English, French, German, Indonesian, Italian, Japanese, Korean,
        Portuguese, Russian, Spanish, Thai, Turkish, Unknown
    }
}
