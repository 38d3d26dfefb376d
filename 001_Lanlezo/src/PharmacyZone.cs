using System.Collections;
using UnityEngine;

/// <summary>
/// Pharmacy GaugeZone. It works only with empty hands, a patient queued and a drug on the shelves, and it scales a cost
/// canvas as the player comes near.
/// </summary>
public class PharmacyZone : GaugeZone
{
    private bool _canvasScaled;
    private bool _pharmacyAIUnlocked = false;

    protected override void Update()
    {
        //That standard CheckCanvasDistance from Base
        base.Update();
        if (!_canvasScaled && _isPlayerHere)
        {
            // The rate is target / 5 per second, so growing from 0 to 0.08 takes 5 seconds.
            StartCoroutine(ScaleCanvas(0.08f));
            _canvasScaled = true;
        }
        else if (_canvasScaled && !_isPlayerHere)
        {
            StartCoroutine(ScaleCanvas(0f));
            _canvasScaled = false;
        }
    }

    public void UnlockPharmacyAI()
    {
        _pharmacyAIUnlocked = true;
    }
    protected override bool CheckZoneCondition()
    {
        return !PlayerManager.Instance.IsCarryingStack;
    }


    protected override void PlayerLeavesZone()
    {
        // Hides the canvas at once and clears the flag so the next approach scales it up again.
        _zoneCanvas.scaleFactor = 0f;
        _canvasScaled = false;
    }
    protected override bool CanProcessGauge()
    {
        return PharmacyManager.Instance.GetTopOfQueue() != null && PharmacyManager.Instance.HasDrugLeft && !PlayerManager.Instance.IsCarryingStack;
    }
    //Code from GaugeZone.cs StartPharmaZone()
    protected override void PerformGaugeAction()
    {
        // The base runs this once the gauge is full.
        StartPharmaZone();
    }

    /// <summary>
    /// The patient at the head of the queue buys a drug and leaves; the gauge starts over for the
    /// next one.
    /// </summary>
    private void StartPharmaZone()
    {
        PatientControl patient = PharmacyManager.Instance.GetTopOfQueue();
        patient.BuyDrugs();
        PatientDisappearManager.Instance.AddDisappearedPatient(patient);
        ResetGauge();
    }

    //Canvas to show costs for using pharmacy AI
    private IEnumerator ScaleCanvas(float target)
    {
       // Ends at its target, or once the player walked the other way; the rate is set by the larger of the two sizes.
       float rate = Mathf.Max(target, _zoneCanvas.scaleFactor) / 10 * 2;
       while (_zoneCanvas.scaleFactor != target && _isPlayerHere == (target != 0))
        {
            _zoneCanvas.scaleFactor = Mathf.MoveTowards(_zoneCanvas.scaleFactor, target, rate * Time.deltaTime);
            yield return null;
        }
    }
}
