/*
 * A PatientER that, when healed, shows its healed mesh group, starts its special mesh animation
 * and updates its bed; BackToNormal updates the bed again.
 */
using DG.Tweening;
using UnityEngine;

public class PatientDerma : PatientER
{
    public override void TurnToHealed()
    {
        _meshHealed.transform.parent.gameObject.SetActive(true);
        GetComponentInChildren<PatientMeshAnimSpecial>().enabled = true;
        _bed.SetBedSpecialMeshHealedTumorRemovedBoardWrapper();
    }

    public override void BackToNormal()
    {
        _bed.SetBedSpecialMeshTumorRemovedNeedCureWrapper();
    }
}
