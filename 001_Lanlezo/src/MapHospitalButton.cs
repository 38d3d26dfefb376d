/*
 * Passes this button's level data to the DisplayLevelInfo above it in the hierarchy, then calls
 * NotifyObservers on that data.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapHospitalButton : MonoBehaviour
{
    [SerializeField] private LevelData _levelData;
    [SerializeField] private GameObject _button;
    [SerializeField] private GameObject _unlocked, _locked;
    [SerializeField] private GameObject _order;

    public void SetLevelData()
    {
        GetComponentInParent<DisplayLevelInfo>()._levelData = _levelData;
        _levelData.NotifyObservers();
    }
}
