using UnityEngine;

/// <summary>
/// Build configuration: whether this build runs on a test device.
/// </summary>
public class BE_ConfigHandler : Singleton<BE_ConfigHandler>
{
    [SerializeField] private bool _isTestDevice;

    public bool IsTestDevice => _isTestDevice;
}
