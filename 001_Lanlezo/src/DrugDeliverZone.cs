using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class DrugDeliverZone : GaugeZone
{
    [SerializeField] private Transform _deliverPoint;
    
    [SerializeField] private DrugShelf _drugShelf;
    
    [SerializeField] private Canvas _zoneCanvas;
    
    private bool _canvasScaled;

    protected override void Update()
    {
        if (_playerInZone && _canvasScaled && !CanvasPreview.Instance.IsPreview)
        {
            OnPlayerInZone();
        }

        CheckAIEnterZone();
        ProcessGauge();
    }
    
    protected override bool CheckZoneCondition()
    {
        return CanvasPreview.Instance.IsPreview ? _canvasScaled : _playerInZone && _canvasScaled;
    }

    protected override void PlayerLeavesZone()
    {
        _gaugeControl.DisableGauge();
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);

        StartCoroutine(ScaleCanvas(0));
    }

    protected override bool CanProcessGauge()
    {
        return true;
    }

    protected override void PerformGaugeAction()
    {
        // One drug is delivered per frame while the gauge runs. When the ready list empties, the
        // gauge and canvas close at once.
        if (_drugShelf.drugReadyList.Count > 0)
        {
            _drugShelf.DeliverDrug();
            if (_drugShelf.drugReadyList.Count <= 0)
            {
                _gaugeControl.DisableGauge();
                _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);
                StartCoroutine(ScaleCanvas(0));
            }
        }
    }

    private IEnumerator ScaleCanvas(float target)
    {
        float status = target != 0 ? -1 : 1;
        // This version always starts from 0. With target 0 the canvas grows to 1 in 20 steps,
        // about 0.4 s, and _canvasScaled ends false.
        float t = 0;
        while (t < 1)
        {
            t += status * 0.05f;
            _zoneCanvas.transform.localScale = Vector3.one * t;
            yield return new WaitForSeconds(0.02f);
        }
        _canvasScaled = target != 0;
    }
    
    public void NurseDeliverDrug(NurseMedControl nurse)
    {
        StartCoroutine(IEDSpawnDrugBox());

        IEnumerator IEDSpawnDrugBox()
        {
            var drugBoxList = _drugShelf.drugBoxList;
            var drugReadyList = _drugShelf.drugReadyList;
            var databaseCurMedAmount = _drugShelf.databaseCurMedAmount;

            // One nurse visit moves five boxes 0.15 s apart, about 0.75 s in total. Each box
            // removes the first ready drug and adds 1 to the stored medicine count.
            for (int i = 0; i < 5; i++)
            {
                GameObject drugBoxPrefab = _drugShelf.GetDrugBox(0, nurse.transform);
                yield return new WaitForSeconds(0.15f);
                drugReadyList.Remove(drugReadyList.First);
                Destroy(drugBoxPrefab);
                databaseCurMedAmount.SetValue(databaseCurMedAmount.Value + 1);
            }
        }
    }
}
