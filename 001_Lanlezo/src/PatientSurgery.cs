/*
 * An ER patient variant that overrides the nav-mesh, critical-state, bed, disable and healing
 * steps of PatientER.
 */
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientSurgery : PatientER
{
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
