/*
 * Bed zone for one bed of a shared group. It fills only while the group accepts check-in and this
 * bed is the group's current one. A finished treatment sends the bed to the door and runs the
 * group's check-in.
 */
using UnityEngine;

public class BedMultipleZone : BedZone
{
    [SerializeField] private BedMultiple _bedMultiple;
    private float _timeToRunProcessBed;

    protected override void Update()
    {
        base.Update();
    }

    protected override void PlayerLeavesZone()
    {
        base.PlayerLeavesZone();
        
        _bedMultiple.SetBed(_bed);
    }
    protected override bool CanProcessGauge()
    {
        // The bed's CanRepair is not asked here.
        return true;
    }
    protected override void FinishTreatment()
    {
        _timeToRunProcessBed = 4;
        _bedMultiple.currentBed = _bed.bedIndex;
        _bedMultiple.MoveBedToDoor();
        _bedMultiple.DoCheckInProcess();
        _player.canUsePower = true;
        base.FinishTreatment();
    }

    protected override bool CheckZoneCondition()
    {
        return base.CheckZoneCondition() && _bedMultiple.canCheckIn && _bedMultiple.currentBed == _bed.bedIndex;
    }
}
