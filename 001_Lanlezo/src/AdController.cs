using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Lanlezo.LaunchOps.Ads;
using Lanlezo.Util;

public partial class AdController : Singleton<AdController>
{
    private LogClassPrinter _logPrinter;
    
    // 광고 관련
    private bool _isAdActive;
    private float _moneySpawnTimer;
    private float _moneySpawnInterval;
    public bool IsMoneyTimerActive;
    [SerializeField] GameObject _moneyPopUp;
    [SerializeField] GameObject _moneyUnavailable;
    [SerializeField] TMP_Text _moneyText;
    [SerializeField] UnlockZone _mostExpensiveZone;
    private int _mostExpensiveAmount;
    
    // speed boost 관련
    private float _boostSpawnTimer;
    private float _boostSpawnInterval;
    public bool IsBoostTimerActive;
    [SerializeField] GameObject _boostPopUp;
    [SerializeField] GameObject _boostUnavailable;
    [SerializeField] private float _speedBoost = 1f;
    private const float SPEED_BOOST_MULT = 2;
    public float SpeedBoost => _speedBoost;
    private float _speedBoostDuration;
    private float _speedBoostTimer;
    [SerializeField] private TMP_Text _speedBoostTimerText;
    private int _speedBoostTimerSeconds;
    private int _speedBoostTimerMinutes;
    [SerializeField] private GameObject _speedBoostTimerUI;
    [SerializeField] private Image _speedBoostTimerImage;

    PopUpReward _currentPopUp;
    
    // spawn point random variation
    private const float MIN_DIST = 0.5f;
    private float _varMin;
    private float _varMax;
    
    // ad zone ad
    public AdPopUpZone AdPopUpZone;

    private float _zoneSpawnTimer;
    private float _zoneSpawnInterval;
    public bool IsZoneTimerActive;

    // interstitial ads
    public bool CanShowInter;
    private bool _isShowingInter;
    private float _interSpawnTimer;
    private float _interSpawnInterval;
    public bool IsInterTimerActive;
    [SerializeField] GameObject _interCounter;
    [SerializeField] private TMP_Text _interCounterText;
    [SerializeField] Image _interCounterFill;
    private float _interFillTime;
    private const float INTER_COUNTDOWN = 0.1f;
    
    public float InterSpawnTimer => _interSpawnTimer;
    public float InterSpawnInterval => _interSpawnInterval;
    public Lanlezo.LaunchOps.Ads.EInterstitialPlacement InterPlacement;
    public bool FirstAd { get; private set; }

    bool _lastAdResult;

    private void Start()
    {
    }

    private void Update()
    {
        PopUpTimer();
    }

    #region Pop Up
    private void PopUpTimer()
    {
        if (AdsHelper.Interstitial.HasNoAds)
            return;
        
        if (_isAdActive)
            return;

        // logic for moving ad
        if (!GameManager.Instance.AdMovement)
        {
            return;
        }
        
        // popup money
        if (IsMoneyTimerActive)
        {
            _moneySpawnTimer += Time.deltaTime;
            if (_moneySpawnTimer >= _moneySpawnInterval)
            {
                _moneySpawnTimer = 0f;
                SpawnPopUp(PopUpType.Money);
            }
        }

        // popup speed boost
        if (IsBoostTimerActive)
        {
            _boostSpawnTimer += Time.deltaTime;
            if (_boostSpawnTimer >= _boostSpawnInterval)
            {
                _boostSpawnTimer = 0f;
                SpawnPopUp(PopUpType.Boost);
            }
        }
        
        // spawn ad zone ad
        if (IsZoneTimerActive)
        {
            _zoneSpawnTimer += Time.deltaTime;
            if (_zoneSpawnTimer >= _zoneSpawnInterval)
            {
                _zoneSpawnTimer = 0f;
                AdPopUpZone.SetAdPopUpZone();
            }
        }

        // interstitial, again when the last one is done
        if (IsInterTimerActive && CanShowInter)
        {
            _interSpawnTimer += Time.deltaTime;
            if (_interSpawnTimer >= _interSpawnInterval)
            {
                _interSpawnTimer = 0f;
                ToggleAd();
            }
        }
    }
    #endregion
    
    #region Init
    /// <summary>
    /// Called when player reached the designated stages
    /// </summary>
    
    // turn on all ads (interstitial, popups, zones)
    public void ActivateAllAd()
    {
        ActivateInterstitial();
        
        ActivatePopUp();
        ActivateZone();
    }

    public void ActivateInterstitial()
    {
        RemoteConfig config = Managers.RemoteConfig;
        _interSpawnInterval = config.InterTimeout;
        CanShowInter = config.InterAvailable;
        IsInterTimerActive = true;
    }

    // banner
    public void ActivateBanner()
    {
        RemoteConfig config = Managers.RemoteConfig;
        if (config.BannerAvailable)
        {
            StartCoroutine(ShowBanner());
        }
    }

    private IEnumerator ShowBanner()
    {
        RemoteConfig config = Managers.RemoteConfig;
        if (Instantiate(config.BannerObject) is { } banner)
        {
            
        }
        yield return null;
    }

    public void ActivatePopUp()
    {
        RemoteConfig config = Managers.RemoteConfig;
        // The pop-up timeouts are minutes.
        _moneySpawnInterval = config.MoneyPopUpTimeout * 60f;
        _boostSpawnInterval = config.BoostPopUpTimeout * 60f;
        IsBoostTimerActive = config.BoostPopUpAvailable;
        if (config.MoneyPopUpAvailable)
        {
            StartCoroutine(FirstZoneReward());
        }
    }

    private IEnumerator FirstZoneReward()
    {
        yield return new WaitForSeconds(60f);
        SpawnZoneAdReward();
        yield return new WaitForSeconds(_moneySpawnInterval - 60f);
        IsMoneyTimerActive = true;
    }

    // The ad zone comes back on the money pop-up's interval, as its first one comes with it (FirstZoneReward).
    public void ActivateZone()
    {
        _zoneSpawnInterval = _moneySpawnInterval;
        IsZoneTimerActive = Managers.RemoteConfig.MoneyPopUpAvailable;
    }

    private IEnumerator MostExpensive()
    {
        int amount;
        int mostExpensiveAmount = 0;
        foreach (var item in ZoneManager.Instance.UnlockZones)
        {
            amount = item.Cost;
            if (amount > mostExpensiveAmount)
            {
                mostExpensiveAmount = amount;
            }
        }

        _mostExpensiveAmount = mostExpensiveAmount;
        yield return null;
    }

    public void ImmediatelyShowAd()
    {
        if (Managers.RemoteConfig.MoneyPopUpAvailable)
        {
            _moneySpawnTimer = _moneySpawnInterval;
            IsMoneyTimerActive = true;
        }
    }

    /// <summary>
    /// Called when PopUp Timer is done
    /// </summary>
    
    private void SpawnPopUp(PopUpType type)
    {
        if (_currentPopUp is not null)
            return;
        
        switch (type)
        {
            case PopUpType.Money:
                _currentPopUp = _moneyPopUp.GetComponent<PopUpReward>();
                break;
            case PopUpType.Boost:
                _currentPopUp = _boostPopUp.GetComponent<PopUpReward>();
                break;
        }
        _currentPopUp.PickPopUp();
    }
    
    // popup window
    public void OpenPopUp(PopUpReward popup)
    {
        _isAdActive = true;
        _currentPopUp = popup;
        popup.OpenPopUp();
    }
    /// <summary>
    /// Close PopUp Window by External Controller OR click close button
    /// </summary>
    public void ClosePopUp()
    {
        _isAdActive = false;
        _currentPopUp.StopCoroutine(nameof(_currentPopUp.RemovePopUp));
        _currentPopUp.ClosePopUp();
        _currentPopUp = null;
    }
    
    /// <summary>
    /// Return Interactive Active Pop Up To Spawn
    /// </summary>
    /// <param name="adPoint"></param>
    public void ReturnAdPoint(AdPoint adPoint)
    {
        adPoint.SpawnAvailable = true;
    }
    #endregion

    public void GetPopUpReward()
    {
        switch (_currentPopUp.Type)
        {
            case PopUpType.Money:
                var placement = Lanlezo.LaunchOps.Ads.RewardedAd.GetRandomAdPlacement();
                AdsHelper.RewardedVideo.Show(placement, watched =>
                {
                    if (watched) PlayerManager.Instance.IncreaseMoney(_currentPopUp.Amount);
                });
                break;
            case PopUpType.Boost:
                AdsHelper.RewardedVideo.Show(Lanlezo.LaunchOps.Ads.ERewardedPlacement.SpeedBoost, watched =>
                {
                    if (watched) StartCoroutine(SpeedBoostCountDown(_currentPopUp.AfterEffectDuration));
                });
                break;
        }
    }
    
    public void GetZoneReward(ERewardedPlacement placement, Action unlockCallback)
    {
        AdsHelper.RewardedVideo.Show(placement, watched => { if (watched) unlockCallback?.Invoke(); });
    }

    private IEnumerator SpeedBoostCountDown(float duration)
    {
        _speedBoostTimerUI.SetActive(true);
        _speedBoost = SPEED_BOOST_MULT;
        _speedBoostDuration = duration;
        while (_speedBoostTimer < _speedBoostDuration)
        {
            _speedBoostTimer += Time.deltaTime;
            _speedBoostTimerImage.fillAmount = (_speedBoostDuration - _speedBoostTimer) / _speedBoostDuration;
            
            _speedBoostTimerSeconds = (int)(_speedBoostDuration - _speedBoostTimer);
            if (_speedBoostTimerSeconds >= 60)
            {
                _speedBoostTimerMinutes = (int)(_speedBoostTimerSeconds / 60f);
                _speedBoostTimerSeconds = _speedBoostTimerSeconds % 60;
                _speedBoostTimerText.text = $"{_speedBoostTimerMinutes:00}:{_speedBoostTimerSeconds:00}";
            }
            else
            {
                _speedBoostTimerText.text = $"00:{_speedBoostTimerSeconds:00}";
            }
            
            yield return null;
        }

        _speedBoostTimer = 0;
        _speedBoost = 1f;
        _speedBoostTimerUI.SetActive(false);
        yield return null;
    }
    
    private Vector3 SpawnPointVariation()
    {
        var nx = UnityEngine.Random.Range(_varMin, _varMax);
        var nz = UnityEngine.Random.Range(_varMin, _varMax);
        while (Mathf.Abs(nx) < MIN_DIST)
        {
            nx = UnityEngine.Random.Range(_varMin, _varMax);
        }
        while (Mathf.Abs(nz) < MIN_DIST)
        {
            nz = UnityEngine.Random.Range(_varMin, _varMax);
        }
        
        return new Vector3(nx, 0, nz);
    }

    #region for ad zone
    public void SpawnZoneAdReward()
    {
        AdPopUpZone.SetAdPopUpZone();
    }
    #endregion

    #region Interstitial
    public void ShowInterstitial()
    {
        _isShowingInter = true;
        IsInterTimerActive = false;
        
        // disable
        if (_interCounter.activeSelf)
        {
            _interCounter.SetActive(false);
        }
        StartCoroutine(CountDownInterstitial());
    }

    private IEnumerator CountDownInterstitial()
    {
        while (_interFillTime > 0)
        {
            _interFillTime -= Time.deltaTime;
            if (_isShowingInter)
            {
                yield break;
            }
            yield return null;
        }
        InterPlacement = Lanlezo.LaunchOps.Ads.EInterstitialPlacement.FirstDeploy;
        AdsHelper.Interstitial.Show(InterPlacement, () => IsInterTimerActive = true);
    }

    public void CallInterstitial()
    {
        StartCoroutine(CountDownInterstitial());
    }
    
    public void ToggleAd()
    {
        InterPlacement = Lanlezo.LaunchOps.Ads.EInterstitialPlacement.FirstDeploy;
        _interCounter.SetActive(true);
        _interCounterText.text = Mathf.Ceil(_interFillTime).ToString();
        _interCounterFill.fillAmount = 1 - INTER_COUNTDOWN * Time.deltaTime;
        ShowInterstitial();
    }
    #endregion

    public void GetUpgradeReward(ERewardedPlacement placement, Action unlockCallback, string upgradePlacement, Action failCallback = null)
    {
        var funcPrinter = new FuncLogPrinter(_logPrinter, "GetUpgradeReward");
        funcPrinter.log($"Start with args : {nameof(placement)} = {placement}, {nameof(unlockCallback)} is null = {unlockCallback is null}, {nameof(upgradePlacement)} = {upgradePlacement}, {nameof(failCallback)} is null = {failCallback is null}");

#if UNITY_EDITOR
        // Force reward
        unlockCallback?.Invoke();
        return;
#else
        AdsHelper.RewardedVideo.Show(placement, watched => { if (watched) unlockCallback?.Invoke(); });
#endif
    }
}
