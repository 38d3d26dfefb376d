using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This script is currently on the Pharmacy Room object
//It takes the room through the upgrades from facility-facility-facility-lighting
public class PharmacyUpgradeCheck : MonoBehaviour
{
    [SerializeField] private GameObject[] _upgradeZones;

    [SerializeField] private int _level;

    [SerializeField] private GameObject _upgradeCam;
    [SerializeField] private ParticleSystem _upgradeVFX;
    public int Level { get { return _level; } }
    /// <summary>
    /// Per level: how many drugs the shelves hold, and what a sold drug's price is multiplied by.
    /// </summary>
    [SerializeField] private int[] _maxDrugs;
    [SerializeField] private float[] _sellMultipliers;
    public int MaxDrug => _maxDrugs[_level];
    public float GetUpgradeValue => _sellMultipliers[_level];
    private string _keyName = "PharmaLevel";

    private void Awake()
    {
        // With no saved key the level starts at 1, so index 1 is the first zone shown.
        SetLevel(PlayerPrefs.GetInt(_keyName, 1));
    }

    public void SetLevel(int level)
    {
        _level = level;
        // Every call saves the level, so it survives a restart.
        PlayerPrefs.SetInt(_keyName, level);
        UnlockCheck();
    }

    //See if it's time to add more/different stuff
    private void UnlockCheck()
    {
        // Needs at least _level + 1 zones. Only the zone at _level stays active; lower ones are
        // hidden and higher ones are left as they are.
        for (int i = 0; i <= _level; ++i)
        {

            _upgradeZones[i].SetActive(i == _level);
        }
    }
    //Call from Trigger
    public void UpgradeCamera()
    {
        StartCoroutine(TriggerCam());
    }
    //Show the player what they just did
    private IEnumerator TriggerCam()
    {
        _upgradeCam.SetActive(true);
        //if first facility, no vfx
        if (Level > 1)
        {
            _upgradeVFX.gameObject.SetActive(true);
            //Play VFX
            _upgradeVFX.Play();
            //Timer
            yield return new WaitForSeconds(10);
            //Off
            _upgradeVFX.Stop();
            _upgradeVFX.gameObject.SetActive(false);
        }
        else yield return new WaitForSeconds(10);
        

        _upgradeCam.SetActive(false);
        yield break;
    }
}
