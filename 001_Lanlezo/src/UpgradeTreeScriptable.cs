using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "UpgradeTreeValue")]
public class UpgradeTreeScriptable : ScriptableObject
{
    public NodeData[] NodeData;
}
