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
        // This depends only on game state and player activity, not on where the player stands.
        return _gameMgr.GetState() == GameState.InGame && _gameMgr.IsPlayerActive;
    }

    protected override void ProcessZone()
    {
        // _nurses is indexed by bed index, so it needs an entry for every bedIndex in use.
        _nurses[_bed.bedIndex].StartJob();
    }

    protected override void PlayerLeavesZone()
    {
        _nurses[_bed.bedIndex].StartBackHome();
        // StartBackHome is sent now and again after FinishBedProcessDelay.
        DOVirtual.DelayedCall(Constants.FinishBedProcessDelay, FinishTreatment);
    }

    private void FinishTreatment()
    {
        _nurses[_bed.bedIndex].StartBackHome();
    }
}
