using UnityEngine;

/// <summary>
/// Holds the zones, level, effect and camera for one nurse's upgrade.
/// </summary>
public class NurseUpgradeCheck : MonoBehaviour
{
    [SerializeField] private UnlockZone[] _upgradeZones;
    [SerializeField] private int _level;
    [SerializeField] private NurseAIControl _nurseAIControl;
    [SerializeField] private ParticleSystem _upgradeVFX;
    [SerializeField] private UnlockCameraDirect _upgradeCam;
    string _keyName;

    void Awake()
    {
    }

    void SetLevelLocal(int level)
    {
    }
}
