/*
 * An ER patient variant with missing-limb objects and a healed material that overrides getting on
 * the ER bed and healing.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientNoLimb : PatientER
{
	[SerializeField]
	private GameObject _missingLimb;

	[SerializeField]
	private GameObject _missingLimbScaleLerp;

	[SerializeField]
	private Material _healedMaterial;

	public override void GetOnERBed(Transform _startPos)
	{
	}

	public override void TurnToHealed()
	{
	}
}
