using DG.Tweening;
using UnityEngine;

public class ExtraNurseZone : Zone
{
    [SerializeField] private Bed _bed;
    [SerializeField] private BedERZone _bedERZone;
    [SerializeField] private NurseExtraControl[] _nurses;
    private bool _isNurseActive;
    [SerializeField] private DecorAnimControl decorAnim;
    
    protected override bool CheckZoneCondition()
    {
        // The game is on and the player stands in the zone.
        return GameManager.Instance.CurrentState == GameManager.GameState.Game && _isPlayerHere;
    }

    protected override void ProcessZone()
    {
        // _nurses is indexed by bed index, so it needs an entry for every bedIndex in use. The nurse
        // is started once a visit, so her turn to the bed is not cancelled every frame.
        if (_isNurseActive)
            return;
        _isNurseActive = true;
        _nurses[_bed.bedIndex].StartTreatment();
    }

    protected override void PlayerLeavesZone()
    {
        _isNurseActive = false;
        _nurses[_bed.bedIndex].FinishTreatment();
        // FinishTreatment is sent now and again after FinishBedProcessDelay, unless the player is back by then.
        DOVirtual.DelayedCall(Constants.FinishBedProcessDelay, FinishTreatment);
    }

    private void FinishTreatment()
    {
        if (!_isNurseActive)
            _nurses[_bed.bedIndex].FinishTreatment();
    }
}
