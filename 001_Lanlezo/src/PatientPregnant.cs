/*
 * An ER patient variant holding a baby object and a baby group, with fields for the group's start
 * position and rotation. It overrides the critical, disable, ER-bed, special-mesh and
 * return-to-normal steps.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientPregnant : PatientER
{
	[SerializeField]
	private GameObject _baby;

	[SerializeField]
	private Transform _babyGroup;

	private Vector3 _babyGroupStartPos;

	private Quaternion _babyGroupStartRot;

	protected override void EnableCritical()
	{
	}

	protected override void DisableCritical()
	{
	}

	public override void DisablePatient()
	{
	}

	public override void GetOnERBed(Transform startPos)
	{
	}

	public override void SpecialMeshAnimEvent()
	{
	}

	public override void BackToNormal()
	{
	}
}
