/*
 * Runs a paid unlock zone. While the player stands in it, a coroutine takes the player's money one
 * unit per interval and counts down the remaining cost, and the base Zone loop calls ProcessZone
 * each frame CheckZoneCondition holds. When the remaining cost reaches zero, ProcessZone runs the
 * external actions, then UnlockObjects shows and hides the configured objects and fires unlock
 * actions, and the late actions run last. Ad and free modes block paying and drive a second fill
 * image from the remaining time. Update, the coroutine and ProcessZone all share the remaining
 * cost, its time-based target and the full cost.
 */
using System;
using System.Collections;
using DG;
using DG.Tweening;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UnlockZone : Zone
{
    #region Variables

    [Header("유닛 잠금 해제를 위한 구역 설정")]
    [Tooltip("캔버스")] [SerializeField] private Canvas _canvas;

    [Tooltip("소지금")] [SerializeField] private TMP_Text _moneyText;

    [Tooltip("진척 바")] [SerializeField] private Image _fill;

    [Tooltip("캔버스 스케일 적용 됐는지 여부")] private bool _canvasScaled;

    [Tooltip("첫 투자에 지급할 스타")] [SerializeField] private int _starReward;


    [Space(5)] [Header("실행 순서: 첫 투자시 > 잠금 해제 > 잠금 해제 2 > 액션 > 가장 마지막")]
    [Tooltip("첫 투자에 실행될 액션들")]
    [SerializeField]
    private UnityEvent _firstMoneyActions;

    [Tooltip("첫 투자 여부 확인용")] private bool _isMoneyInserted;

    [Tooltip("해제할 유닛")] [SerializeField] private GameObject[] _toBeUnlocked;

    [Tooltip("해제 후 꺼질 오브젝트들")] [SerializeField] private GameObject[] _toBeDisabled;

    [Tooltip("해제 시 실행될 액션들")] [SerializeField]
    private UnityEvent _unlockActions;

    [Tooltip("해제와 동시에 추가로 실행할 액션들")] [SerializeField] private UnityEvent _unlockAdditionalActions;

    [Tooltip("자신의 Zone을 실행시킬 외부의 액션들")] [SerializeField]
    private UnityEvent _externalActions;

    [Tooltip("제일 마지막에 실행될 액션들")] [SerializeField]
    private UnityEvent _lateActions;

    /// <summary>
    /// Time-based target for the remaining cost. It starts at int.MaxValue, is set in Start from
    /// the time formula, and is reset to _neededLeft whenever paying starts or a unit is taken.
    /// ProcessZone charges the player the gap between this target and _neededLeft.
    /// </summary>
    [SerializeField] private int neededLeftBasedOnTime = int.MaxValue;

    [Tooltip("잠금 해제에 필요한 비용")] [SerializeField]
    private int _neededLeft;

    [Tooltip("잠금 해제에 필요한 비용의 하한선")] [SerializeField]
    private int _lowestLeft;

    [Tooltip("잠금 해제에 필요한 비용을 소모하는 시간")] [SerializeField]
    private float _timeNeeded;

    [Tooltip("남은 시간(소지금 감소)")]
    private float _timeLeft;

    [Tooltip("인터벌 시간")]
    private float _interval;

    /// <summary>
    /// Upper cap on _interval in MoveMoneyToUnlock. The 0.8 set in InitZone is clamped to this
    /// value on the coroutine's first step, so no wait between payments is longer than 0.3 s.
    /// </summary>
    [Tooltip("인터벌 증가는 최대 0.25초까지만")] private readonly float MAX_INTERVAL_TIME = 0.3f;

    [Tooltip("소지금을 감소시키고 있는지 여부")] private bool _canMakeMoney;

    [Tooltip("사운드 실행")] private bool _playMoneySFX;

    [Tooltip("돈이 날아가는 모션")] private bool _startMoneyFly;

    [Tooltip("돈 날아가는 수량")] private int _flyAmount;

    [Tooltip("잠금 해제 지정 금액")] private int _cost;

    [Tooltip("이 구역의 이름 (언어 변경을 위해)")] private string _nameKey = "TheUser";

    [Tooltip("침대 여부")] [SerializeField]
    private bool _isBedSFX;

    [Tooltip("Upgrade 효과")] [SerializeField]
    private bool _isUpgradeSFX;

    [Space(5)] [Header("둘 중 하나의 보조 화살표는 반드시 체크")] [Tooltip("기존 화살표")] [SerializeField]
    private GameObject _normal;

    [Tooltip("보상받기 광고 시청 시")] [SerializeField]
    private GameObject _adReward;

    [Space(5)] [Header("광고 보상 시 상승 값")]

    [Tooltip("남은 시간(광고 보상)")]
    private float _timeNeededForAd;

    [Tooltip("광고 시청 시간")] private float _timeAd;

    [Tooltip("광고 진척 이미지")] [SerializeField]
    private Image _fillAd;

    [Tooltip("시간 감소 구역 isActive")] protected bool _isAdActive;

    [Tooltip("광고 후 타이머 유지 시간")] protected float _timeHold;

    [Tooltip("타이머 유지 최대 시간")] protected const float MAX_HOLD_TIME = 30f;

    [Tooltip("집사에게 광고로 넘어갔다는 텍스트")] [SerializeField]
    private string _transactionType;

    [Tooltip("보상 광고 종류")] [SerializeField]
    private Lanlezo.LaunchOps.Ads.ERewardedPlacement _adPlacement;

    [Space(5)] [Header("무료일 시")]
    [Tooltip("무료여부")]
    [SerializeField]
    private bool _isFree;

    [Tooltip("남은 시간(프리)")]
    private float _timeNeededForFree;

    [Tooltip("프리 모드 시간")] private float _timeFree;

    [Space(5)] [Header("다음 Zone 오픈")] [Tooltip("다음 Unlock Zone (간접 Unlock 시)")] [SerializeField]
    private UnlockCameraDirect[] _nextUnlocks;

    [Header("특정 유닛 업그레이드 시 나타남")] [Tooltip("업그레이드 체크")] [SerializeField]
    private UnlockCheck[] _updateReqs;

    /// <summary>
    /// Amount paid so far, for example Cost 100 with _neededLeft 40 gives 60.
    /// </summary>
    public int CurrentCost => Cost - _neededLeft;
    public int Cost => _cost;
    public GameObject PointNavi => _normal;
    
    #endregion

    #region Zone Processing

    // Start is called before the first frame update
    private void Start()
    {
        _moneyText.text =
            $"<sprite=0>{_neededLeft}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);
        
        // Estimates the remaining cost from elapsed time at 1.42 per second, plus 1. With
        // _neededLeft 100, _timeNeeded 10 and _timeLeft 0, this gives round(85.8) + 1 = 87, and
        // the label shows the larger value, 100.
        neededLeftBasedOnTime = Mathf.RoundToInt(_neededLeft - 1.42f * (_timeNeeded - _timeLeft)) + 1;
        _moneyText.text = $"<sprite=0>{Mathf.Max(_neededLeft, neededLeftBasedOnTime)}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);
        // InitZone must follow, because it copies _neededLeft into _cost, which Update divides by
        // for the fill.
        InitZone();
    }

    private void InitZone()
    {
        // _cost keeps the full price; the fill bar and CurrentCost are both measured against it.
        _cost = _neededLeft;

        // 0. 캔버스 크기 0으로 시작
        _canvas.transform.localScale = Vector3.zero;

        // 1. 화살표 앞절반에도 적용
        transform.GetChild(0).GetComponent<ZoneCollider>().PlayerNotHere();

        // 2. 인터벌 초기값 0.8
        _interval = 0.8f;

        // 3. 플레이어가 있는 상태면 돈 빠짐 허용
        if (transform.GetChild(0).GetComponent<ZoneCollider>().IsPlayerHere)
        {
            _canMakeMoney = true;
        }

        // 4. 이번 Phase에 돈을 넣었는지, 첫 투자 보상은 모든 구역에 대해 이루어짐
        if (PlayerPrefs.GetInt($"First{gameObject.name}Invest", 0) == 0 && (PlayerPrefs.GetInt("Stage") >= 2))
        {
            // The flag is set only when the "First{name}Invest" key is 0 or missing and Stage is
            // at least 2. It is cleared only when the cost reaches zero, so ProcessZone invokes
            // _firstMoneyActions on each call until then.
            _isMoneyInserted = true;
        }

        // 5. 보상받기 버튼을 숨김
        _adReward.transform.parent.gameObject.SetActive(false);
        // Hides the parent of the ad reward object and that object's second child, so _adReward
        // needs a parent and at least two children.
        _adReward.transform.GetChild(1).gameObject.SetActive(false);

        // The canvas, set to scale zero above, grows to 1 after the 0.7 s delay in ScaleCanvas.
        StartCoroutine(ScaleCanvas(1f));
    }

    protected override void Update()
    {
        // base.Update refreshes _isPlayerHere from the collider and may call ProcessZone, so the
        // checks below see this frame's presence.
        base.Update();
        // A player who walks in starts paying; leaving stops it (PlayerLeavesZone).
        if (_isPlayerHere && !_canMakeMoney && _neededLeft > 0 && !_isAdActive && !_isFree)
        {
            // Setting _canMakeMoney first stops this branch from starting a second coroutine next
            // frame. Syncing the target makes the gap ProcessZone charges start at zero.
            _canMakeMoney = true;
            neededLeftBasedOnTime = _neededLeft;
            StartCoroutine(MoveMoneyToUnlock());
        }
        if (_isAdActive)
        {
            // In ad mode the target is recomputed every frame with the same formula Start uses.
            neededLeftBasedOnTime = Mathf.RoundToInt(_neededLeft - 1.42f * (_timeNeeded - _timeLeft)) + 1;
            _moneyText.text = $"<sprite=0>{Mathf.Max(_neededLeft, neededLeftBasedOnTime)}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);
            // After 30 s of ad mode, the fill becomes (_timeNeeded - _timeLeft) / (_timeNeeded -
            // _timeNeededForAd), clamped to 0.09..1, and _timeNeededForAd then follows _timeLeft.
            if (_timeHold >= MAX_HOLD_TIME)
            {
                if (_moneyText != null)
                    _moneyText.text =
                        $"<sprite=0>{Mathf.Max(_neededLeft, neededLeftBasedOnTime)}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);

                _fillAd.fillAmount =
                    math.clamp((_timeNeeded - _timeNeededForAd - (_timeLeft - _timeNeededForAd)) / (_timeNeeded - _timeNeededForAd),
                        0.09f, 1);
                _timeNeededForAd = _timeLeft;
            }
            else
            {
                if (_moneyText != null)
                    _moneyText.text =
                        $"<sprite=0>{Mathf.Max(_neededLeft, neededLeftBasedOnTime)}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);

                // Within the hold time, for example _timeAd 10, _timeNeededForAd 10 and _timeLeft
                // 7 give (10 - 3) / 10 = 0.7.
                _fillAd.fillAmount =
                    math.clamp((_timeAd - (_timeNeededForAd - _timeLeft)) / _timeAd,
                        0.09f, 1);
            }

            // Counts seconds spent in ad mode; AdZoneProcess resets it to 0.
            _timeHold += Time.deltaTime;

            // Returning here skips the _fill update, so the normal progress bar stays frozen while
            // the ad is active.
            return;
        }
        else
        {
            if (_isFree)
            {
                // The _timeNeededForFree terms cancel, so the value is (_timeNeeded - _timeLeft) /
                // _timeNeeded clamped to 0.1..1. For example, 10 and 4 give 0.6.
                _fillAd.fillAmount = math.clamp(
                    (_timeNeeded - _timeNeededForFree - (_timeLeft - _timeNeededForFree)) / _timeNeeded, 0.1f, 1);
                _timeNeededForFree = _timeLeft;
            }
            else
            {
                // The terms likewise reduce to (_timeAd - _timeLeft) / _timeAd, clamped to
                // 0.09..1.
                _fillAd.fillAmount =
                    math.clamp((_timeAd - _timeNeededForAd - (_timeLeft - _timeNeededForAd)) / _timeAd, 0.09f, 1);
                _timeNeededForAd = _timeLeft;
            }
        }

        // Paid share of the full cost: _cost 50 with _neededLeft 20 gives 0.6.
        _fill.fillAmount = 1 - (float)_neededLeft / _cost;
    }

    // 조건은 플레이어가 존 안에 있는 상태에서 1.소지금 1이상 2.소지금 0이 아님
    protected override bool CheckZoneCondition()
    {
        // Processing stops as soon as the target drops below _lowestLeft, and the condition never
        // holds in ad or free mode.
        return _isPlayerHere && _canMakeMoney && neededLeftBasedOnTime >= _lowestLeft && !_isFree &&
               !_isAdActive;
    }

    // 잠금 해제 비용을 소유하고 있는 돈으로 뺌

    // 침대 연출 실행
    // 전투 유닛 해금 시 맵 하단 알림 실행, 해당 구간 잠금 해금
    // 사운드, 텍스트
    // 화살표, 장식품 감추기
    private bool _playOnce = true;

    protected override void ProcessZone()
    {
        if (_isAdActive)
        {
            _canMakeMoney = true;
        }

        if (!_isAdActive)
        {
            if (_playOnce)
            {
                _playOnce = false;

                // MoveMoneyToUnlock and the first-investment branch set _playOnce again, so
                // _normal can be re-shown on a later call.
                _normal.SetActive(true);
            }
            AudioManager.Instance.StopMoneySFX();
            if (_playMoneySFX)
            {
                _playMoneySFX = false;
                AudioManager.Instance.StopMoneySFX();
            }
        }

        // ***기존 Zone 구조***
        // 1. 첫 투자보상
        if (_isMoneyInserted)
        {
            // Also re-arms _playOnce on each call while the first-investment flag is set.
            _firstMoneyActions.Invoke();
            _playOnce = true;
        }

        // The gap between the time-based target and the cost left is spent from the player's money.
        // _neededLeft moves to the target only when it was taken; while paying they are equal.
        if (PlayerManager.Instance.DecreaseMoney(neededLeftBasedOnTime - _neededLeft) > 0)
        {
            _playMoneySFX = true;
            // A positive return from DecreaseMoney is taken as the charge having gone through, and
            // only then does the remaining cost move to the target.
            _neededLeft = neededLeftBasedOnTime;
        }

        if (_neededLeft <= 0)
        {
            // Only stage 1 gets a bonus: 7 money back and a level-up sound, delayed 0.15 s when
            // the "SoundEffect" setting is 1.
            switch (PlayerPrefs.GetInt("Stage"))
            {
                case 1:
                    PlayerManager.Instance.IncreaseMoney(7);
                    DG.Tweening.DOVirtual.DelayedCall((PlayerPrefs.GetInt("SoundEffect") == 1) ? 0.15f : 0,
                        () =>
                        {
                            AudioManager.Instance.PlayOneShotSFX(SFX.LEVEL_UP);
                        });
                    break;
            }


            // The order on completion is external actions, then UnlockObjects with its unlock
            // actions, then _lateActions last.
            InvokeExternalActions();


            _playMoneySFX = false;
            AudioManager.Instance.StopMoneySFX();
            // Shows 0 directly rather than the remaining count.
            _moneyText.text = $"<sprite=0>{0}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);
            _isMoneyInserted = false;
            UnlockObjects();

            _lateActions.Invoke();
            // Leaving ad mode here returns Update to the normal fill handling.
            _isAdActive = false;
        }
        else
        {
            
           // The label shows the larger of the remaining cost and the time target, so it never
           // drops below what is still owed.
           _moneyText.text =
              $"<sprite=0>{Mathf.Max(_neededLeft, neededLeftBasedOnTime)}<size=8>\n" + LocalizationManager.Instance.GetLocalizedValue(_nameKey);
        }

        if (_canMakeMoney || _isAdActive)
        {
            // Plays on every ProcessZone call while paying is allowed, independent of whether
            // money was actually taken.
            AudioManager.Instance.PlayMoneyFlySFX();
        }

        // The purchase loop sound keeps playing only after a successful spend, and stops once the
        // player's money reaches zero.
        if (!_playMoneySFX)
            return;
        // The loop sound continues only while the player still has money after the charge.
        if (PlayerManager.Instance.TotalMoney > 0)
        {
            AudioManager.Instance.PlayMoneySFX(SFX.MONEY_FLY);
        }
        else if (_playMoneySFX)
        {
            AudioManager.Instance.StopMoneySFX();
        }
    }

    #endregion

    #region Zone ProcessMethods

    private void NormalZoneProcess()
    {
        _adReward.SetActive(false);
    }

    /// <summary>
    /// Ad mode starts only if free mode was on; otherwise this just shows the ad reward object. It
    /// restarts the 30 s hold and anchors _timeNeededForAd at the current _timeLeft before
    /// AdSwitch.
    /// </summary>
    private void AdZoneProcess()
    {
        _adReward.SetActive(true);
        if (_isFree)
        {
            _isAdActive = true;
            _timeHold = 0;
            _isFree = false;
            _timeNeededForAd = _timeLeft;

            AdSwitch();
        }
    }

    private void FreeZoneProcess()
    {
        // Free mode blocks both the start of paying in Update and CheckZoneCondition.
        _isFree = true;
        _adReward.SetActive(false);
    }

    #endregion

    #region Moving Money

    /// <summary>
    /// (모니터) 소지금을 조금씩 빼서 잠금 해제 비용을 채웁니다.
    /// </summary>
    public IEnumerator MoveMoneyToUnlock()
    {
        // Re-arms _playOnce so the next ProcessZone call shows _normal again.
        _playOnce = true;

        // Random.Range(0, 10) yields 0..9, so this sets the flag on even values (a 1-in-2 chance).
        // Nothing here clears it.
        if (Random.Range(0, 10) % 2 == 0 && !_startMoneyFly)
        {
            _startMoneyFly = true;
        }

        // One fly per two seconds left, at least 1: _timeLeft 7 gives 3, and 0 or less gives 1.
        _flyAmount = Mathf.FloorToInt(_timeLeft / 2f);
        _flyAmount = Mathf.Max(_flyAmount, 1);

        // Runs until the player leaves, the target drops below _lowestLeft, an ad starts, or the
        // cost reaches 0. Each step takes 1 of the player's money.
        while (_isPlayerHere && (neededLeftBasedOnTime >= _lowestLeft && !_isAdActive))
        {
            // Each step shortens the wait by a quarter of the frame time, so payments speed up the
            // longer the player stays.
            _interval -= (Time.deltaTime / 4);
            _interval = Mathf.Max(_interval, _interval - ((Time.deltaTime / 10) * 8));

            _interval = Mathf.Min(_interval, MAX_INTERVAL_TIME);

            // Ends the loop once the cost is paid, without taking any more money.
            if (_neededLeft <= 0)
            {
                break;
            }

            // 인터벌마다 비용 1 감소
            if (PlayerManager.Instance.DecreaseMoney(1) > 0)
            {
                // Each paid unit also subtracts the wait plus one frame from _timeLeft, so the
                // time-based estimates follow the payments.
                _timeLeft -= (_interval + Time.deltaTime);
                _neededLeft--;
                neededLeftBasedOnTime = _neededLeft;
                _playMoneySFX = true;
            }
            else
            {
                // With no money taken, the interval drops to 0, and the loop then retries on the
                // following frames while the player stays.
                _interval = 0f;
            }

            yield return new WaitForSeconds(_interval);
        }
    }
    #endregion

    #region UnlockObjects

    /// <summary>
    /// The ways to buy this zone at once.
    /// </summary>
    public BuyZone[] GetBuyPrices() => GetComponentsInChildren<BuyZone>(true);

    /// <summary>
    /// (모니터) 목표한 비용을 채우면 오브젝트를 보여줍니다.
    /// </summary>
    public void UnlockObjects()
    {
        // 즉시 cost 캡
        _neededLeft = 0;

        // 어차피 해제함으로 끔
        _canMakeMoney = false;

        // toBeUnlocked에 담긴 오브젝트 활성화
        foreach (var obj in _toBeUnlocked)
        {
            // Every entry in _toBeUnlocked, _toBeDisabled and _updateReqs must be assigned, since
            // each one is dereferenced.
            obj.SetActive(true);
        }

        // toBeDisabled에 담긴 오브젝트 비활성화
        foreach (var obj in _toBeDisabled)
        {
            obj.SetActive(false);
        }

        // upgradeReqs 끄기
        foreach (var obj in _updateReqs)
        {
            obj.Diactivate();
        }

        // Unlock actions fire before the haptic and sound, and before the next zones' arrows are
        // shown.
        _unlockActions.Invoke();

        // 연출
        if (_isBedSFX)
        {
            // The bed sound takes precedence over the upgrade sound. Each flag is cleared after
            // use, so a repeated unlock plays the plain unlock sound.
            MobileHapticM.Haptic(EHapticType.Medium);
            AudioManager.Instance.PlayOneShotSFX(SFX.UNLOCK_BED);
            _isBedSFX = false;
        }
        else if (_isUpgradeSFX)
        {
            MobileHapticM.Haptic(EHapticType.Medium);
            AudioManager.Instance.PlayOneShotSFX(SFX.LEVEL_UP);
            _isUpgradeSFX = false;
        }
        else
        {
            MobileHapticM.Haptic(EHapticType.Medium);
            AudioManager.Instance.PlayOneShotSFX(SFX.UNLOCK);
        }

        for (int i = 0; i < _nextUnlocks.Length; i++)
        {
            // Shows the arrow of each following zone opened by this unlock.
            _nextUnlocks[i].UnlockArrow();
        }

        // 추가 액션
        DG.Tweening.DOVirtual.DelayedCall(0.5f, () => _unlockAdditionalActions.Invoke());
    }

    #endregion

    #region Canvas Related

    private IEnumerator ScaleCanvas(float target)
    {
        // Hiding (target below 0.05) waits 0.3 s, and showing waits 0.7 s.
        if (target < 0.05f)
            yield return new WaitForSeconds(0.3f);
        else
            yield return new WaitForSeconds(0.7f);

        const float CANVAS_ANIMATION_TIME = 0.5f;
        Vector3 targetScale = new Vector3(target, target, target);

        // DOComplete finishes any running tween on the canvas first, so two scale requests do not
        // overlap.
        _canvas.transform.DOComplete();
        _canvas.transform.DOScale(targetScale, CANVAS_ANIMATION_TIME).SetEase(Ease.OutCubic);
    }

    public void AdSwitch()
    {
        // For example, _timeAd 2 and _timeLeft 10 give floor(-2.84 + 11) = 8; a negative result
        // becomes a random 0..3.
        _neededLeft = Mathf.FloorToInt(_timeAd * (-1.42f) + _timeLeft + 1);
        if (_neededLeft < 0)
        {
            _neededLeft = Random.Range(0, 4);
        }

        _timeLeft = _timeAd;
        // This uses the _timeLeft just replaced by _timeAd, so the amount removed from _cost can
        // differ from the value computed above.
        _cost -= Mathf.FloorToInt(_timeAd * (-1.42f) + _timeLeft + 1);

        // Swaps which of the normal arrow and the ad reward object is visible.
        _normal.SetActive(!_normal.activeSelf);
        _adReward.SetActive(!_adReward.activeSelf);
    }

    protected override void PlayerLeavesZone()
    {
        // Clearing this lets Update start a new payment coroutine when the player returns.
        _canMakeMoney = false;
    }
    #endregion

    #region Setter

    /// <summary>
    /// Resetting both leaves the fill bar empty and CurrentCost at 0.
    /// </summary>
    /// <summary>
    /// Puts the zone in its locked state, the reverse of UnlockObjects: its unlocks are hidden and the
    /// objects an unlock hides are shown. UnlockManager calls it for each zone not yet bought.
    /// </summary>
    public void Locked()
    {
        foreach (var obj in _toBeUnlocked)
        {
            obj.SetActive(false);
        }

        foreach (var obj in _toBeDisabled)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Both values change together, so the fill bar restarts from empty for the new price.
    /// </summary>
    public void SetCost(int cost)
    {
        _neededLeft = cost;
        _cost = cost;
    }

    public override void DisableZone()
    {
        // Also clears the presence flag, which the next base.Update reads again from the collider.
        _isPlayerHere = false;
        _zoneObject.SetActive(false);
    }

    public void InvokeExternalActions()
    {
        _externalActions.Invoke();
    }

    // 인디케이터 표시 여부
    public bool IsZoneUnlocked => _neededLeft == 0;
    #endregion
}
