/*
 * Holds a hospital's level data and camera anchor on the map, and switches its look between
 * unlocked and locked by showing one of two objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapHospital : MonoBehaviour
{
    [SerializeField] private LevelData _levelData;
    [SerializeField] private GameObject _unlocked, _locked, _youAreHere, _closed;

    public LevelData LevelData => _levelData;

    public Transform CameraAnchor;

    public void Unlock()
    {
        _unlocked.SetActive(true);
        _locked.SetActive(false);
    }

    public void Lock()
    {
        _unlocked.SetActive(false);
        _locked.SetActive(true);
    }
}
