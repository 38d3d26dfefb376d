using System.Collections;
using UnityEngine;

/// <summary>
/// On Awake, if both the pharmacy and the drug rooms are set and unlocked, waits three seconds. It
/// then sets up the pharmacy unlock check if that check is still locked.
/// </summary>
public class ChairUnlock : MonoBehaviour
{
    [SerializeField] private UnlockCheck _pharmacyUnlockCheck;
    [SerializeField] private GameObject _pharmacyRoom;
    [SerializeField] private GameObject _drugRoom;

    void Awake()
    {
        // If either room is unassigned, no setup runs.
        if (_pharmacyRoom == null || _drugRoom == null)
        {
            return;
        }

        if (_pharmacyRoom.GetComponent<UnlockCheck>().IsUnlocked == true && _drugRoom.GetComponent<UnlockCheck>().IsUnlocked)
        {
            StartCoroutine(SetUpPharmacy(3f));
        }
    }

    private IEnumerator SetUpPharmacy(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (_pharmacyUnlockCheck.IsUnlocked == false)
        {
            _pharmacyUnlockCheck.SetUpUnlockCheck();
        }
    }
}
