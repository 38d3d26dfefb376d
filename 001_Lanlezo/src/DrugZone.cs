/*
 * Zone where the player takes med kits from stock. Entering grows the canvas, and leaving hides
 * the gauge and shrinks it. While the player stays and the canvas is up, the gauge fills. Each
 * full gauge takes one kit from the stored amount, puts it at the spawn point in the shelf's
 * remote queue and zeroes the gauge. When the stock reaches 0, the zone's GameObject is switched
 * off. NurseGetDrug hands a kit straight to a nurse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DrugZone : GaugeZone
{
    [SerializeField] private Transform _medKitSpawnPoint;
    [SerializeField] private DrugShelf _drugShelf;
    private bool _canvasScaled;
    private GameObject _arrow;

    [SerializeField] private GaugeControl _gaugeControl;
    [SerializeField] private UnityEngine.UI.Image _gaugeFill;
    private Collider _collider => _zoneCollider.GetComponent<Collider>();

    /// <summary>
    /// Who is in the zone: the player, seen by its collider. Walking in shows the canvas, walking out hides it.
    /// </summary>
    private void CheckAIEnterZone()
    {
        float scale = _zoneCanvas.transform.localScale.x;
        // Entry and exit are found by comparing the collider's view with last frame's
        // _isPlayerHere, so each edge acts once. The scale checks skip a canvas that is already at
        // its end.
        if (_zoneCollider.IsPlayerHere && !_isPlayerHere && scale < 1) StartCoroutine(ScaleCanvas(1f));
        if (!_zoneCollider.IsPlayerHere && _isPlayerHere && scale > 0) PlayerLeavesZone();
        _isPlayerHere = _zoneCollider.IsPlayerHere;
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
            // Any frame without the condition drops progress to 0.
            _gaugeControl.GaugeValue = 0;
            return;
        }
        _gaugeControl.EnableGauge(null, false);
        _gaugeControl.GaugeValue += _gaugeControl.GaugeIncreaseSpeed * Time.deltaTime;
        _gaugeFill.fillAmount = _gaugeControl.GaugeValue / _gaugeControl.GaugeMaxValue;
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

        // With the collider disabled, the canvas is left as it is.
        if (_collider.enabled) StartCoroutine(ScaleCanvas(0));
    }

    protected override bool CanProcessGauge()
    {
        return true;
    }

    protected override void PerformGaugeAction()
    {
        // The kit goes to the zone's shelf.
        {
            {
                DrugShelf drugShelf = _drugShelf;
                {
                    // A med kit spawns only with stock above 0 and the kits in hand below the
                    // shelves' capacity for the current level.
                    if (drugShelf.databaseCurMedAmount.Value > 0)
                    {
                        // Example: with a stock of 1, two kits in hand and a DrugUpgrade of 3, a
                        // kit spawns, the stock falls to 0 and the zone is switched off.
                        if (drugShelf.drugReadyList.Count < PharmacyManager.Instance.DrugUpgrade)
                        {
                            var medKit = PoolManager.Instance.GetObject(PoolID.MedBox);
                            medKit.transform.position = _medKitSpawnPoint.position;
                            drugShelf.remoteControlDrugList.Enqueue(medKit);
                            drugShelf.databaseCurMedAmount.Value -= 1;
                            
                            if (drugShelf.databaseCurMedAmount.Value == 0)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }

                    // This runs whether or not a kit spawned, so a full gauge with no stock or no
                    // room starts over rather than firing every frame.
                    SoftResetGauge();
                }
            }
        }
    }

    public void SetArrow(GameObject arrow)
    {
        _arrow = arrow;
    }

    private void SoftResetGauge()
    {
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);
        // Unlike ResetGauge, this keeps the gauge and canvas shown.
        _gaugeControl.GaugeValue = 0;
    }

    protected override void ResetGauge()
    {
        _gaugeControl.DisableGauge();
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);
        StartCoroutine(ScaleCanvas(0));
    }

    private IEnumerator ScaleCanvas(float target)
    {
        // Any nonzero target grows the canvas from 0 to 1 in steps of 0.05 every 0.02 s. A target
        // of 0 shrinks it from 1 to 0.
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
    
    public void NurseGetDrug(NurseMedControl nurse)
    {
        // This takes from stock without the spawn cap. The kit pops in from scale 0 to 0.15 over
        // 0.15 s and goes to the nurse, not to the shelf's queue.
        _drugShelf.databaseCurMedAmount.Value -= 1;

        var medKit = PoolManager.Instance.GetObject(PoolID.MedBox);
        medKit.transform.position = _medKitSpawnPoint.position;
        medKit.transform.localScale = Vector3.zero;
        medKit.transform.DOScale(0.15f, 0.15f);
        nurse.SelfGetDrug(medKit.transform);
    }
}
