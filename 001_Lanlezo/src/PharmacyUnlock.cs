using UnityEngine;

//Created for the initial onboarding of the pharmacy
public class PharmacyUnlock : MonoBehaviour
{
    //Check to see if this is when the player should enter the zone
    [SerializeField] private UnlockCheck _pharmacyUnlockCheck;
    //Faded pharmacy room
    [SerializeField] private GameObject _pharmacyRoom;
    //Drug room should show for onboarding
    [SerializeField] private GameObject _drugRoom;
    //This is where the player goes in this case it's the dust
    [SerializeField] private Transform _drugZone;

    /// <summary>
    /// Starts with the drug zone visible. Both rooms stay hidden until DrugRoomOnboarding runs, unless
    /// the pharmacy was bought in an earlier run.
    /// </summary>
    private void Awake()
    {
        //Turn on 
        _drugZone.gameObject.SetActive(true);
        //Turn off 
        _pharmacyRoom.SetActive(_pharmacyUnlockCheck.IsUnlocked);
        //Turn off
        _drugRoom.SetActive(_pharmacyUnlockCheck.IsUnlocked);
        Debug.Log("Object awake");
    }
    //Room becomes visible and player goes straight in to pick up the drugs
    public void DrugRoomOnboarding()
    {
        // _drugZone is not touched here, so it stays as Awake left it.
        _pharmacyRoom.SetActive(true);
        _drugRoom.SetActive(true);
        
    }
}
