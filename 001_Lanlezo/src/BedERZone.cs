/*
 * Specializes the bed zone for the ER bed, where what happens depends on the gauge's stage. Below
 * the ER stage, the bed's treatment stops. Lower still, the bed is pulled out once and handed to a
 * nurse. From the ER stage on, GaugeZone's own processing runs. Leaving the zone either finishes
 * the treatment after a delay and opens the attach zone, or hands the bed back to the ER bed
 * object. The decor animators follow the gauge every frame and are all turned back on when
 * treatment ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BedERZone : BedZone
{
    [SerializeField] private BedER _bedER;
    [SerializeField] private BedAttachZone _bedAttachZone;
    [SerializeField] private List<DecorAnimControl> _decorAnimators;
    
    private bool _isNurseActive;
    
    private void Start()
    {
        _isNurseActive = false;
    }
    
    protected override void Update()
    {
        base.Update();
        
        if (_decorAnimators != null && _decorAnimators.Count > 0)
        {
            // A missing gauge counts as 0. Decor plays only while the gauge is under
            // NurseSurgeryDecorThreshold, and null entries are skipped.
            float gaugeValue = _gaugeControl != null ? _gaugeControl.GaugeValue : 0f;
            for (int i = 0; i < _decorAnimators.Count; i++)
            {
                if (_decorAnimators[i] == null) continue;
                _decorAnimators[i].SetEnable(gaugeValue < GameEventConfig.NurseSurgeryDecorThreshold);
            }
        }
    }
    
    protected override void ProcessZone()
    {
        // The cast truncates, so a gauge of 2.9 counts as stage 2.
        var gaugeValue = (int) _gaugeControl.GaugeValue;
        if (gaugeValue >= GameEventConfig.ERBedZoneStage) base.ProcessZone();
        else
        {
            _bedER.StopDoingTreatment();

            if (gaugeValue <= GameEventConfig.BedERNurseActiveStage)
            {
                if (_bedER.canUseBed)
                {
                    // The flag is cleared while the bed is out, so the hand-off starts once per
                    // patient on the bed.
                    if (_isNurseActive == false)
                    {
                        // The bed is captured so the callback starts the nurse on the bed that was
                        // pulled out, even if BedInit later points _bed elsewhere.
                        var bed = _bed;
                        _bedER.PullBedOut(bed, () => { _bedER.StartNurseProcessBed(bed); });
                        _isNurseActive = true;
                    }
                }
                else _isNurseActive = false;
            }
        }
    }

    /// <summary>
    /// This replaces the base version, so the canvas is not shrunk here.
    /// </summary>
    protected override void PlayerLeavesZone()
    {
        if (_bedER != null)
        {
            _bedER.EnableWaypoint();
        }

        _animator.SetBool(Constants.InBedAnim, false);
        _animator.SetBool(Constants.SittingBedAnim, false);
        _player.SetMoving(true);
        _player.localScale = GameEventConfig.DefaultPlayerScale;
        _animator.transform.localRotation = GameEventConfig.DefaultPlayerRotation;
        _gaugeControl.DisableGauge();
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);

        if (_gaugeControl.GaugeValue >= GameEventConfig.ERBedZoneStage)
        {
            // After FinishBedProcessDelay the bed is pulled out, and then FinishTreatment runs.
            DOVirtual.DelayedCall(Constants.FinishBedProcessDelay, FinishTreatmentAnim);

            if ((int) _gaugeControl.GaugeValue >= GameEventConfig.ERBedZoneStage)
            {
                _bedAttachZone.EnableZone(true);
            }
        }
        else
        {
            // Short of the ER stage, the bed goes back to the ER bed object instead.
            _bedER.SetBed(_bed);
        }
    }

    private void FinishTreatmentAnim()
    {
        _bedER.PullBedOut(_bed, FinishTreatment);
    }

    protected override void FinishTreatment()
    {
        // Power use comes back before the base resets the player.
        _player.canUsePower = true;

        base.FinishTreatment();
        
        if(_decorAnimators != null && _decorAnimators.Count > 0)
        {
            for(int i = 0; i < _decorAnimators.Count; i++)
            {
                if (_decorAnimators[i] == null) continue;
                _decorAnimators[i].SetEnable(true);
            }
        }
    }
}
