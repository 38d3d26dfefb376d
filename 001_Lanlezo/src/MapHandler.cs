using UnityEngine;

/// <summary>
/// The world map, a panel of the game scene with its own camera: opened through SceneLoader's map
/// transition, closed by its close button.
/// </summary>
public class MapHandler : Singleton<MapHandler>
{
    [SerializeField] private GameObject _map;

    public bool IsOnMap => _map.activeSelf;

    public void OpenMapWithButton()
    {
        SceneLoader.Instance.ToggleMap(1, () => _map.SetActive(true));
    }

    public void CloseMap()
    {
        _map.SetActive(false);
    }
}
