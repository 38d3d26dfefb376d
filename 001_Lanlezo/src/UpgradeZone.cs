using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 유닛 취합으로 레벨을 올려주는 구역
/// 게이지와 캔버스를 사용함
/// </summary>
public class UpgradeZone : GaugeZone
{
    #region Variables

    [Tooltip("합칠 유닛이 담긴 게이지")] [SerializeField]
    private UpgradeSubjectLevels upgradeSubject;

    [Tooltip("캔버스 조정 완료")] private bool _canvasScaled;

    [Tooltip("화살표 활성화 상태")] private bool _isActivated;
    #endregion

    #region Zone Processing

    /// <summary>
    /// Replaces the base loop without calling it, and also starts the gauge rise on the same
    /// transitions; PlayerLeavesZone stops it.
    /// </summary>
    protected override void Update()
    {
        ProcessProgress();

        _isPlayerHere = _zoneCollider.IsPlayerHere;

        if (CheckZoneCondition())
        {
            _playerActivateZone = true;
            upgradeSubject.Gauge.IsGaugeRisingUp = true;

            ProcessZone();
            return;
        }

        if (_playerActivateZone)
        {
            _playerActivateZone = false;
            PlayerLeavesZone();
        }
    }

    /// <summary>
    /// 구역 활성화 기능 수행(돈지불 등)
    /// </summary>
    /// <returns></returns>
    protected override bool CheckZoneCondition()
    {
        // Active only while the player is inside and the gauge square has a positive height.
        return _isPlayerHere && CanProcessGauge();
    }

    protected override void PlayerLeavesZone()
    {
        // The gauge stops rising on leave only when the subject's gauge is empty.
        if (upgradeSubject.IsGaugeEmpty)
            upgradeSubject.Gauge.IsGaugeRisingUp = false;

        if (upgradeSubject.Gauge.IsGaugeRisingUp && upgradeSubject.IsGaugeEmpty)
            upgradeSubject.Gauge.IsGaugeRisingUp = false;

        // The gauge starts over on the next visit.
        PlayerLeft();
    }
    #endregion

    #region Gauge Methods

    /// <summary>
    /// 구역 활성화에 조건이 충족되면 응답. 레벨 업을 제어할 수 있지만 비용을 아직 지불해야해서 불가능함
    /// </summary>
    /// <returns></returns>
    protected override bool CanProcessGauge()
    {
        return (upgradeSubject.Gauge.Square.localScale.y > 0);
    }

    /// <summary>
    /// 구역 활성화에 조건이 충족되면 수행
    /// </summary>
    protected override void PerformGaugeAction()
    {
        // Tutorial subjects never level up here.
        if(upgradeSubject.IsTutorial)
            return;

        upgradeSubject.LevelUpAll();
    }

    /// <summary>
    /// 구역 활성화 이전으로 되돌리기
    /// </summary>
    protected override void ResetGauge()
    {
        // Restores Black to full scale, then hides it, after the base gauge is emptied.
        base.ResetGauge();
        upgradeSubject.Gauge.Black.localScale = Vector3.one;
        upgradeSubject.Gauge.Black.gameObject.SetActive(false);
    }
    #endregion

    #region Canvas Related

    /// <summary>
    /// The zone's canvas grows in while its subject has a level the money covers, and shrinks away
    /// when it has none.
    /// </summary>
    private void ProcessProgress()
    {
        if (_canvasScaled != upgradeSubject.IsGaugeEmpty)
            return;
        _canvasScaled = !_canvasScaled;
        StartCoroutine(ScaleCanvas(_canvasScaled ? 1f : 0f));
    }

    private IEnumerator ScaleCanvas(float target)
    {
        // Random wait of 0.2 to 1.25 s, then a 0.5 s OutCubic scale. DOComplete first finishes any
        // running tween.
        float randomDuration = Random.Range(0.2f, 1.25f);

        yield return new WaitForSeconds(randomDuration);

        const float CANVAS_ANIMATION_TIME = 0.5f;
        Vector3 targetScale = new Vector3(target, target, target);

        _zoneCanvas.transform.DOComplete();
        _zoneCanvas.transform.DOScale(targetScale, CANVAS_ANIMATION_TIME).SetEase(Ease.OutCubic);
    }
    #endregion

}
