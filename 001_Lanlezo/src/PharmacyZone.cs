using System.Collections;
using UnityEngine;

/// <summary>
/// Pharmacy GaugeZone. It works only with empty hands and a Pharma illness, and it scales a cost
/// canvas as the player comes near.
/// </summary>
public class PharmacyZone : GaugeZone
{
    [SerializeField] private Canvas _zoneCanvas;
    private bool _canvasScaled;
    private bool _pharmacyAIUnlocked = false;

    protected override void Update()
    {
        //That standard CheckCanvasDistance from Base
        base.Update();
        if (!_canvasScaled && _playerIsNearby)
        {
            // The rate is target / 5 per second, so growing from 0 to 0.08 takes 5 seconds.
            StartCoroutine(ScaleCanvas(0.08f));
            _canvasScaled = true;
        }
        else if (_canvasScaled && !_playerIsNearby)
        {
            float targ = 0f;
            // Once the charcoal zone is unlocked, the canvas shrinks to 0.04 instead of going to
            // zero.
            if (MainManager.Instance.PatientManager.CharcoalZone.IsUnlocked) targ = 0.04f;
            StartCoroutine(ScaleCanvas(targ));
            _canvasScaled = false;
        }
    }

    public void UnlockPharmacyAI()
    {
        _pharmacyAIUnlocked = true;
    }
    protected override bool CheckZoneCondition()
    {
        return MainManager.Instance.CarrierManager.CarriablesOnStack.Count <= 0;
    }


    protected override void PlayerLeavesZone()
    {
        // Hides the canvas at once and clears the flag so the next approach scales it up again.
        _zoneCanvas.scaleFactor = 0f;
        _canvasScaled = false;
    }
    protected override bool CanProcessGauge()
    {
        return _playerControl.IllnessToTreat != null && _playerControl.IllnessToTreat.IllnessType == IllnessType.Pharma && MainManager.Instance.CarrierManager.CarriablesOnStack.Count == 0;
    }
    //Code from GaugeZone.cs StartPharmaZone()
    protected override void PerformGaugeAction()
    {

        StartCoroutine(_gauge.FillGauge());
        // StartPharmaZone runs when the gauge fills.
        _gauge.OnGaugeFull.AddListener(StartPharmaZone);
    }

    

    //Canvas to show costs for using pharmacy AI
    private IEnumerator ScaleCanvas(float target)
    {
       while (_zoneCanvas.scaleFactor != target)
        {
            _zoneCanvas.scaleFactor = Mathf.MoveTowards(_zoneCanvas.scaleFactor, target, (target / 10) * 2 * Time.deltaTime);
            yield return null;
        }
    }
}
