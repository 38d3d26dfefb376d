/*
 * Groups a bed, its unlock object and an optional zone so they are shown or hidden together; the
 * bed and unlock object must be assigned, while the zone may be null.
 */
using UnityEngine;

[System.Serializable]
public class BedUnlockData
{
    [Tooltip("침대")] [SerializeField] private GameObject _bed;

    [Tooltip("침대 잠금 해제")] [SerializeField]
    private GameObject _bedUnlock;

    [Tooltip("침대 구역")] [SerializeField]
    private GameObject _bedZone;

    public void TurnOnBed()
    {
        _bed.SetActive(true);
        _bedUnlock.SetActive(true);
        if (_bedZone != null)
            _bedZone.SetActive(true);
    }

    public void TurnOffBed()
    {
        _bed.SetActive(false);
        _bedUnlock.SetActive(false);
        if (_bedZone != null)
            _bedZone.SetActive(false);
    }
}
