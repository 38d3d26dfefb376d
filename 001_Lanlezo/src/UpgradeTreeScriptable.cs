using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
[CreateAssetMenu(fileName = "UpgradeTreeValue")]
public class UpgradeTreeScriptable : ScriptableObject
{
    [FormerlySerializedAs("NodeData")] public List<NodeData> Nodes;
    /// <summary>
    /// The tree's layout (node spacing, left padding, the hidden panel's height) and its scroll speed
    /// and curves.
    /// </summary>
    public float VerticalSpace;
    public int HorizontalSpace;
    public float PanelPosY;
    public float Speed;
    public AnimationCurve MovingUpAnimationCurve;
    public AnimationCurve MovingDownAnimationCurve;
}
