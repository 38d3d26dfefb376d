/*
 * Restores at startup which purchasable zones are locked, and records purchases. Six zone arrays
 * are each paired by position with a stored int list: index i of a list holds the flag for index i
 * of its zone array. Awake locks every zone whose flag is 0 and leaves the others as the scene set
 * them. SaveUnlock and IsUnlocked find a zone through the same pairs to write or read its flag.
 */
using UnityEngine;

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
    
    protected override void Awake()
    {
        base.Awake();

        // Each list needs at least as many entries as its zone array, or the read throws; extra
        // entries are ignored.
        for (int i = 0; i < _eRUnlocksZones.Length; i++)
        {
            if (_eRUnlockData.Value[i] == 0)
            {
                _eRUnlocksZones[i].Locked();
            }
        }

        for (int i = 0; i < _mainUnlockZones.Length; i++)
        {
            if (_mainUnlockData.Value[i] == 0)
            {
                _mainUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _nurseUnlockZones.Length; i++)
        {
            if (_nurseUnlockData.Value[i] == 0)
            {
                _nurseUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _pharmacyUnlockZones.Length; i++)
        {
            if (_pharmacyUnlockData.Value[i] == 0)
            {
                _pharmacyUnlockZones[i].Locked();
            }
        }

        for (int i = 0; i < _receptionZones.Length; i++)
        {
            if (_receptionUnlockData.Value[i] == 0)
            {
                _receptionZones[i].Locked();
            }
        }
        
        for (int i = 0; i < _nurseAIZones.Length; i++)
        {
            if (_nurseAIUnlockData.Value[i] == 0)
            {
                _nurseAIZones[i].Locked();
            }
        }
        
        
    }

    /// <summary>
    /// Sets the zone's stored flag to 1 and saves its list, so the next start leaves it unlocked.
    /// A zone's unlock actions call it.
    /// </summary>
    public void SaveUnlock(UnlockZone zone)
    {
        // Every pair is searched, so a zone listed in more than one array gets its flag set and
        // saved in each.
        foreach (var (zones, data) in Pairs)
        {
            int i = System.Array.IndexOf(zones, zone);
            if (i < 0) continue;
            data.Value[i] = 1;
            data.Save();
        }
    }

    /// <summary>
    /// Whether the zone's stored flag says it was bought (any value but 0, as Awake reads it).
    /// </summary>
    public bool IsUnlocked(UnlockZone zone)
    {
        // Unlike SaveUnlock, the first array holding the zone decides, in the order of Pairs; a
        // zone found in none reads as locked.
        foreach (var (zones, data) in Pairs)
        {
            int i = System.Array.IndexOf(zones, zone);
            if (i >= 0) return data.Value[i] != 0;
        }
        return false;
    }

    /// <summary>
    /// A new array is built on each access from the current field references, so any reassigned
    /// field is picked up.
    /// </summary>
    private (UnlockZone[], ScriptableListInt)[] Pairs => new[]
    {
        (_eRUnlocksZones, _eRUnlockData), (_mainUnlockZones, _mainUnlockData), (_nurseUnlockZones, _nurseUnlockData),
        (_pharmacyUnlockZones, _pharmacyUnlockData), (_receptionZones, _receptionUnlockData), (_nurseAIZones, _nurseAIUnlockData)
    };
}
