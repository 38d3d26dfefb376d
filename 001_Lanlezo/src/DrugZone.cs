using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DrugZone : GaugeZone
{
    [SerializeField] private Transform _medKitSpawnPoint;
    [SerializeField] private Canvas _zoneCanvas;
    private bool _canvasScaled;
    private GameObject _arrow;
    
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

        // The canvas animates only while the collider is enabled, so a disabled zone stays hidden.
        if (_collider.enabled) StartCoroutine(ScaleCanvas(0));
    }

    protected override bool CanProcessGauge()
    {
        return true;
    }

    protected override void PerformGaugeAction()
    {
        // Input is read only with at least five touches. The fifth touch, at index 4, is the one
        // raycast.
        if (Input.touchCount >= 5)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(4).position), out RaycastHit hit))
            {
                if (hit.transform.TryGetComponent(out DrugShelf drugShelf))
                {
                    // A med kit spawns only with stock above 0, a ready nurse, and the shelf below
                    // the capacity for the current level.
                    if (GameData.Database.curMedAmount.Value > 0 && NurseManager.Instance.GetMedKitReadyNurse().Count > 0)
                    {
                        if (drugShelf.drugReadyList.Count < DrugData.Amount[DrugData.CurLevelValue.Value])
                        {
                            var medKit = SharedObjectPool.Get(GameRes.medKit, _medKitSpawnPoint.position,
                                _medKitSpawnPoint.rotation);
                            drugShelf.remoteControlDrugList.Enqueue(medKit);
                            GameData.Database.curMedAmount.Value -= 1;
                            
                            // The zone switches itself off when stock reaches 0.
                            if (GameData.Database.curMedAmount.Value == 0)
                            {
                                gameObject.SetActive(false);
                            }
                        }
                    }

                    // The gauge resets after any shelf hit, even when no kit was spawned.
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
        float status = target != 0 ? -1 : 1;
        float t = 0;
        while (t < 1)
        {
            t += status * 0.05f;
            _zoneCanvas.transform.localScale = Vector3.one * t;
            yield return new WaitForSeconds(0.02f);
        }
        _canvasScaled = target != 0;
    }
    
    public void NurseGetDrug(NurseMedControl nurse)
    {
        // There is no stock check here, and the zone is not deactivated at 0. Callers must only
        // send a nurse while curMedAmount is above 0.
        GameData.Database.curMedAmount.Value -= 1;

        var medKit = SharedObjectPool.Get(GameRes.medKit, _medKitSpawnPoint.position, _medKitSpawnPoint.rotation);
        // The kit pops from zero to 0.15 scale over 0.15 s as it is handed to the nurse.
        medKit.transform.localScale = Vector3.zero;
        medKit.transform.DOScale(0.15f, 0.15f);
        nurse.SelfGetDrug(medKit.transform);
    }
}
