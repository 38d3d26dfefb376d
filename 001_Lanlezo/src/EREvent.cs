using System;

/// <summary>
/// Raised when the emergency room is upgraded.
/// </summary>
public static class EREvent
{
    public static Action onErUpgrade;
}
