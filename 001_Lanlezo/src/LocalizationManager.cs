/// <summary>
/// Texts by key in the player's language. The game ships no translations, so a key is its own text.
/// </summary>
public class LocalizationManager
{
    public static LocalizationManager Instance { get; } = new LocalizationManager();

    public string GetLocalizedValue(string key)
    {
        return key;
    }
}
