using CandyCoded.HapticFeedback;

/// <summary>
/// Vibrates the device at the given strength, unless the player turned haptics off in the settings.
/// </summary>
public static class MobileHapticM
{
    public static void Haptic(EHapticType type)
    {
        if (!SettingsManager.Instance.IsHapticOn)
            return;

        switch (type)
        {
            case EHapticType.Light:
                HapticFeedback.LightFeedback();
                break;
            case EHapticType.Medium:
                HapticFeedback.MediumFeedback();
                break;
            case EHapticType.Heavy:
                HapticFeedback.HeavyFeedback();
                break;
        }
    }
}
