using System;
using UnityEngine;

/// <summary>
/// Every setter is private, so only Illness itself can assign these values.
/// </summary>
public class Illness
{
	public IllnessName Name { get; private set; }

	public IllnessType Type { get; private set; }

	public string Treatment { get; private set; }

	public string PoolID { get; private set; }
}
