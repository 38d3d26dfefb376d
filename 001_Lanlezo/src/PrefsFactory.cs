using UnityEngine;

/// <summary>
/// The stores for saved flags. SecurePrefs keeps flags the game decides by (an unlock seen, a first time done).
/// </summary>
public static class PrefsFactory
{
    public class Prefs
    {
        public bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }
    }

    public static Prefs SecurePrefs { get; } = new Prefs();
}
