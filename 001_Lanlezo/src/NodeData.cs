using System;
using UnityEngine;

[Serializable]
public sealed class NodeData
{
	public NodeType nodeType;

	public float nodeValue;

	/// <summary>
	/// Min clamps the value only in the Inspector; code that assigns price is not clamped.
	/// </summary>
	[Min(0f)]
	public int price;

	public NodeType NodeType => nodeType;
	public int UpgradeCost => price;

	/// <summary>
	/// Run-time bonuses, zeroed whenever the tree feature is enabled.
	/// </summary>
	[NonSerialized] public float Bonus0, Bonus1, Bonus2;

	public NodeData Clone()
	{
		return (NodeData)MemberwiseClone();
	}
}
