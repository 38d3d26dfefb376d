using UnityEngine;

/// <summary>
/// The game's managers, reached from anywhere: its remote config settings (the asset Resources/RemoteConfig).
/// </summary>
public static class Managers
{
    public static RemoteConfig RemoteConfig => Resources.Load<RemoteConfig>(nameof(RemoteConfig));
}
