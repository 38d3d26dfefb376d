using UnityEngine;

/// <summary>
/// The settings' saved switches. SettingsManager stores whether each is on; a new player starts with all on.
/// </summary>
public static class PlayerPrefsManager
{
    public static bool BGMMute
    {
        get => PlayerPrefs.GetInt("BGMMute", 1) == 1;
        set => PlayerPrefs.SetInt("BGMMute", value ? 1 : 0);
    }

    public static bool SFXMute
    {
        get => PlayerPrefs.GetInt("SFXMute", 1) == 1;
        set => PlayerPrefs.SetInt("SFXMute", value ? 1 : 0);
    }

    public static bool HapticMute
    {
        get => PlayerPrefs.GetInt("HapticMute", 1) == 1;
        set => PlayerPrefs.SetInt("HapticMute", value ? 1 : 0);
    }
}
