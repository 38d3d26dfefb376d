/*
 * Zone where ready drug kits are delivered from a shelf. Each frame it tracks whether the player
 * is inside. It shrinks the canvas on exit and grows it again on entry when the shelf has ready
 * kits. While the player stays and the canvas is up, the gauge fills, and a full gauge delivers a
 * kit through the shelf. When the last ready kit goes, the gauge and canvas are hidden.
 * NurseDeliverDrug moves five kits for a nurse, adding each to the stored stock.
 */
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
    
    private bool _canvasScaled;

    [SerializeField] private GaugeControl _gaugeControl;
    [SerializeField] private UnityEngine.UI.Image _gaugeFill;
    private Collider _collider => _zoneCollider.GetComponent<Collider>();

    /// <summary>
    /// Who is in the zone: the player, seen by its collider. Walking out hides the canvas.
    /// </summary>
    private void CheckAIEnterZone()
    {
        // Leaving is caught on the frame the collider stops seeing the player, before
        // _isPlayerHere is updated, and only while the canvas still shows.
        if (!_zoneCollider.IsPlayerHere && _isPlayerHere && _zoneCanvas.transform.localScale.x > 0) PlayerLeavesZone();
        _isPlayerHere = _zoneCollider.IsPlayerHere;
        // Closed once all was delivered, the zone opens again when kits are carried here.
        if (_zoneCanvas.transform.localScale.x <= 0 && _isPlayerHere && _drugShelf.drugReadyList.Count > 0)
            StartCoroutine(ScaleCanvas(1f));
    }

    private void OnPlayerInZone()
    {
    }

    private void Start()
    {
        StartCoroutine(ScaleCanvas(1f));
    }

    /// <summary>
    /// While the zone's condition holds the gauge rises at its speed; full, it runs the action.
    /// </summary>
    protected override void ProcessGauge()
    {
        if (!CheckZoneCondition() || !CanProcessGauge())
        {
            // Any frame without the condition drops progress to 0 at once.
            _gaugeControl.GaugeValue = 0;
            return;
        }
        _gaugeControl.EnableGauge(null, false);
        _gaugeControl.GaugeValue += _gaugeControl.GaugeIncreaseSpeed * Time.deltaTime;
        _gaugeFill.fillAmount = _gaugeControl.GaugeValue / _gaugeControl.GaugeMaxValue;
        // Nothing here lowers the gauge after a delivery, so once it is full the action runs again
        // on each following frame while the condition holds.
        if (_gaugeControl.GaugeValue >= _gaugeControl.GaugeMaxValue)
            PerformGaugeAction();
    }

    protected override void Update()
    {
        if (_isPlayerHere && _canvasScaled && !CanvasPreview.Instance.IsPreview)
        {
            OnPlayerInZone();
        }

        CheckAIEnterZone();
        ProcessGauge();
    }
    
    protected override bool CheckZoneCondition()
    {
        return CanvasPreview.Instance.IsPreview ? _canvasScaled : _isPlayerHere && _canvasScaled;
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
        if (_drugShelf.drugReadyList.Count > 0)
        {
            _drugShelf.DeliverDrug();
            // The last ready kit closes the zone until kits are carried here again.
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
        // Any nonzero target grows the canvas from 0 to 1 in about 20 steps of 0.05 every 0.02 s.
        // A target of 0 shrinks it from 1 to 0.
        float direction = target != 0 ? 1 : -1;
        float t = target != 0 ? 0 : 1;
        while (direction > 0 ? t < 1 : t > target)
        {
            t += direction * 0.05f;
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
            var drugReadyList = _drugShelf.drugReadyList;
            var databaseCurMedAmount = _drugShelf.databaseCurMedAmount;

            // Five kits go, one every 0.15 s. Each removes the ready list's head, destroys the box
            // got from the shelf and adds one to the stored amount.
            for (int i = 0; i < 5; i++)
            {
                GameObject drugBox = _drugShelf.GetDrugBox(0, nurse.transform);
                yield return new WaitForSeconds(0.15f);
                drugReadyList.Remove(drugReadyList.First);
                Destroy(drugBox);
                databaseCurMedAmount.Value = databaseCurMedAmount.Value + 1;
            }
        }
    }
}
