/*
 * An ER patient variant holding an ice mesh that overrides how it is disabled, gets on beds,
 * returns to normal, heals and is bagged.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientFrozen : PatientER
{
	[SerializeField]
	private GameObject _iceMesh;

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
