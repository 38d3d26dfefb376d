using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A room that can be upgraded: its levels' options, and the level reached, saved under its key.
/// OpenUpgrade (the room's button) shows it in the room upgrade view.
/// </summary>
public class RoomUpgradeCheck : MonoBehaviour
{
    [SerializeField] private ScriptableListUpgradeData _upgradeData;
    [SerializeField] private string _keyName;
    private int _level;

    public static event System.Action<RoomUpgradeCheck> OnUpgradeOpened;

    public ScriptableListUpgradeData UpgradeData => _upgradeData;
    public int Level => _level;
    public bool IsMaxLevel => _level >= _upgradeData.Value.listLevels.Count;

    IEnumerator Start()
    {
        // Polls once per frame and never gives up while the instance stays null.
        while (GameManager.Instance == null)
        {
            yield return null;
        }
        _level = PlayerPrefs.GetInt(_keyName, 0);
    }

    public void OpenUpgrade()
    {
        OnUpgradeOpened?.Invoke(this);
    }

    public void LevelUp()
    {
        _level++;
        PlayerPrefs.SetInt(_keyName, _level);
    }
}
