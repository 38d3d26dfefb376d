/*
 * A PatientER that acts on its whole mesh group: disabling hides the base mesh's parent, and
 * healing shows the healed mesh's parent. Finishing the roll onto a bed also switches on the
 * electric effect. The special mesh event starts the mesh animation and updates the bed, and
 * BackToNormal updates the bed again.
 */
using DG.Tweening;
using UnityEngine;

public class PatientElect : PatientER
{
    [SerializeField]
    private GameObject _skeletonMesh;
    [SerializeField]
    private ParticleSystem _electricVFX;

    public override void DisablePatient()
    {
        base.DisablePatient();
        _meshBase.transform.parent.gameObject.SetActive(false);
    }

    public override void FinishRollToBed()
    {
        base.FinishRollToBed();
        _electricVFX.gameObject.SetActive(true);
    }

    public override void TurnToHealed()
    {
        _meshHealed.transform.parent.gameObject.SetActive(true);
    }

    public override void SpecialMeshAnimEvent()
    {
        GetComponentInChildren<PatientMeshAnimSpecial>().enabled = true;
        _bed.SetBedSpecialMeshHealedTumorRemovedBoardWrapper();
    }

    public override void BackToNormal()
    {
        _bed.SetBedSpecialMeshTumorRemovedNeedCureWrapper();
    }

    protected override void PatientDie()
    {
        base.PatientDie();
    }

    public override void TurnToBodyBag()
    {
        base.TurnToBodyBag();
    }
}
