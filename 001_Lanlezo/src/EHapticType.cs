/// <summary>
/// Strengths of a vibration.
/// </summary>
public enum EHapticType
{
    Light,
    Medium,
    Heavy
}
