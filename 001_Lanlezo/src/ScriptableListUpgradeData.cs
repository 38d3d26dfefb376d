using Obvious.Soap;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableListUpgradeData.asset", menuName = "BM/ArcadeIdle/List/UpgradeData")]
public class ScriptableListUpgradeData : ScriptableVariable<RoomUpgradeData>
{
    /// <summary>
    /// Level is used directly as the index into listLevels, so level 0 is the first entry.
    /// </summary>
    public UpgradeLevelData GetUpgradeLevelData(int level)
    {
        return Value.listLevels[level];
    }
}
