using UnityEngine;

/// <summary>
/// Locks every zone whose stored flag is 0. Zones with any other value are left as they are.
/// </summary>
public class UnlockManager : Singleton<UnlockManager>
{
    [SerializeField] private ScriptableListInt _eRUnlockData;
    [SerializeField] private ScriptableListInt _mainUnlockData;
    [SerializeField] private ScriptableListInt _nurseUnlockData;
    [SerializeField] private ScriptableListInt _pharmacyUnlockData;
    [SerializeField] private ScriptableListInt _receptionUnlockData;
    [SerializeField] private ScriptableListInt _nurseAIUnlockData;
    
    [SerializeField] private UnlockZone[] _eRUnlocksZones;
    [SerializeField] private UnlockZone[] _mainUnlockZones;
    [SerializeField] private UnlockZone[] _nurseUnlockZones;
    [SerializeField] private UnlockZone[] _pharmacyUnlockZones;
    [SerializeField] private UnlockZone[] _receptionZones;
    [SerializeField] private UnlockZone[] _nurseAIZones;
    
    /// <summary>
    /// Done in Awake so zones are locked before any Start runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // Each zone array pairs with its data list by position. A list shorter than its array
        // throws out of range. Zone i uses data[i].
        for (int i = 0; i < _eRUnlocksZones.Length; i++)
        {
            if (_eRUnlockData[i] == 0)
            {
                _eRUnlocksZones[i].Locked();
            }
        }

        for (int i = 0; i < _mainUnlockZones.Length; i++)
        {
            if (_mainUnlockData[i] == 0)
            {
                _mainUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _nurseUnlockZones.Length; i++)
        {
            if (_nurseUnlockData[i] == 0)
            {
                _nurseUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _pharmacyUnlockZones.Length; i++)
        {
            if (_pharmacyUnlockData[i] == 0)
            {
                _pharmacyUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _receptionZones.Length; i++)
        {
            if (_receptionUnlockData[i] == 0)
            {
                _receptionZones[i].Locked();
            }
        }
        
        for (int i = 0; i < _nurseAIZones.Length; i++)
        {
            if (_nurseAIUnlockData[i] == 0)
            {
                _nurseAIZones[i].Locked();
            }
        }
        
        
    }
}
