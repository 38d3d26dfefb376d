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
}
