/*
 * An ER patient variant with an extra feature mesh that overrides the nav-mesh, critical-state,
 * bed, disable and healing steps of PatientER.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientFacial : PatientER
{
	[SerializeField]
	private GameObject _meshFeature;

	protected override void ActivateNavMeshAgent()
	{
	}

	protected override void EnableCritical()
	{
	}

	protected override void DisableCritical()
	{
	}

	public override void FinishGetOnBed()
	{
	}

	public override void DisablePatient()
	{
	}

	public override void TurnToHealed()
	{
	}
}
