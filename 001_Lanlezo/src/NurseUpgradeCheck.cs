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
        // The level is saved per nurse, as PharmacyUpgradeCheck saves the pharmacy's.
        _keyName = "NurseLevel" + _nurseAIControl.name;
        SetLevelLocal(PlayerPrefs.GetInt(_keyName, _level));
    }

    void Update()
    {
        // The zone of the current level is bought: the nurse goes up a level.
        if (_level < _upgradeZones.Length && _upgradeZones[_level].IsZoneUnlocked)
            SetLevelLocal(_level + 1);
    }

    /// <summary>
    /// Saves the level, shows only the zone that buys the next one and sets the nurse's treatment
    /// speed for it.
    /// </summary>
    void SetLevelLocal(int level)
    {
        _level = level;
        PlayerPrefs.SetInt(_keyName, level);
        for (int i = 0; i < _upgradeZones.Length; i++)
            _upgradeZones[i].gameObject.SetActive(i == level);
        _nurseAIControl.UpgradeTreatmentSpeed(level);
    }
}
