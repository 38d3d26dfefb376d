using System.Collections.Generic;

/// <summary>
/// The unlock camera tours already shown, by id, so each is shown once.
/// </summary>
public static class TriggerUnlockController
{
    public static HashSet<string> FiredCamsIds = new HashSet<string>();

    /// <summary>
    /// The one-time ER upgrade.
    /// </summary>
    public static event System.Action OnErUpgradeOneTime;

    public static void UpgradeErOneTime() => OnErUpgradeOneTime?.Invoke();
}
