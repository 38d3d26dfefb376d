/*
 * An ER patient variant holding a toilet mesh that overrides how it is disabled, gets on beds,
 * returns to normal, heals and is bagged.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientToilet : PatientER
{
	[SerializeField]
	private GameObject _toiletMesh;

	public override void DisablePatient()
	{
	}

	public override void FinishGetOnBed()
	{
	}

	public override void GetOnERBed(Transform _startPos)
	{
	}

	public override void BackToNormal()
	{
	}

	public override void TurnToHealed()
	{
	}

	public override void TurnToBodyBag()
	{
	}
}
