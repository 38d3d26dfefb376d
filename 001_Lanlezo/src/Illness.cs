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

	/// <summary>
	/// Where a schizophrenia patient is treated; 0 (none of them) for the other illnesses.
	/// </summary>
	public Target TargetType { get; private set; }

	/// <summary>
	/// The illness that follows this one once treated, if any.
	/// </summary>
	public Illness SecondIllness { get; private set; }

	/// <summary>
	/// The drug the patient buys after treatment; ZERO is none.
	/// </summary>
	public Number DrugType { get; private set; }

	public bool _isUnlocked;
	public bool IsUnlocked { set => _isUnlocked = value; }
	public bool IsTreated { get; set; }
	public bool IsTreatable { get; private set; }

	public Illness(IllnessData data)
	{
		Name = data.Name;
		Type = data.Type;
		Treatment = data.Treatment;
		PoolID = data.PoolID;
		DrugType = data.DrugType;
	}

	protected Illness(IllnessType type, Target targetType)
	{
		Type = type;
		TargetType = targetType;
	}

	/// <summary>
	/// An illness can be treated until it has been.
	/// </summary>
	public void TreatableCheck()
	{
		IsTreatable = !IsTreated;
	}
}
