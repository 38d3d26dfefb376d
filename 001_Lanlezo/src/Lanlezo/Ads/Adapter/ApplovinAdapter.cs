using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Lanlezo.Core.AnalyticsV2;
using Lanlezo.Util;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
namespace Lanlezo.Ads.Adapter
{
    public partial class ApplovinAdapter : IAdapter
    {
        #region ADMOB_VARIABLES

        private bool _initializedAmazon = false;
        private bool _isInitialized = false;
        private LogClassPrinter _logPrinter = new("Applovin_Adapter", "magenta");

        private string InterstitialAdUnitId =>
#if UNITY_IOS
            AdManager.Inst.AppTrackingTransparency() ? AdManager.Inst.Setting.iosAdmobInterstitialAdIds.abTrue : AdManager.Inst.Setting.iosAdmobInterstitialAdIds.abFalse; //iOS
#else
            AdManager.Inst.Setting.aosAdmobInterstitialAdIds.abTrue; //AOS
#endif

        private string RewardedAdUnitId =>
#if UNITY_IOS
            AdManager.Inst.AppTrackingTransparency() ? AdManager.Inst.Setting.iosAdmobRewardedAdIds.abTrue : AdManager.Inst.Setting.iosAdmobRewardedAdIds.abFalse; //iOS
#else
            AdManager.Inst.Setting.aosAdmobRewardedAdIds.abTrue; //AOS
#endif

        private string BannerAdUnitId =>
#if UNITY_IOS
            AdManager.Inst.AppTrackingTransparency() ? AdManager.Inst.Setting.iosAdmobBannerAdIds.abTrue : AdManager.Inst.Setting.iosAdmobBannerAdIds.abFalse; //iOS
#else
            AdManager.Inst.Setting.aosAdmobBannerAdIds.abTrue; //AOS
#endif

        private string MRECAdUnitId =>
#if UNITY_IOS
            AdManager.Inst.AppTrackingTransparency() ? AdManager.Inst.Setting.iosAdmobMrecAdIds.abTrue : AdManager.Inst.Setting.iosAdmobMrecAdIds.abFalse; //iOS
#else
            AdManager.Inst.Setting.aosAdmobMrecAdIds.abTrue; //AOS
#endif

        #region Interstitial Ad

        private string _interstitialPlacement;
        private bool _interstitialTryLoad = false;
        private bool _interstitialLoaded = false;
        private bool _interstitialShow = false;
        private bool _interstitialDisplayed = false;
        private float _interstitialLoadedTime = 0.0f;
        private Action<bool> _interstitialCallback = null;
        private Coroutine _interstitialTimeOut = null;
        private int _retryAttempt;

        private bool _loadedAmazonInterstitial;

        #endregion

        #region Reward Ad

        private Action<AdManager.Code> _rewardedVideoCallback = null;
        private bool _rewardedVideoShow = false;
        private bool _isRewarded = false;
        private string _rewardedPlacement;
        private float _dealyedLoadTimeRewardedVideo = 0.0f;
        private bool _isLoadedAmazonRewardedVideo = false;

        #endregion

        #region Banner Ad

        private bool _bannerProcLoading = false;
        private bool _bannerLoaded = false;
        private bool _bannerShow = false;
        private bool _bannerReservedShow = false;
        private bool _bannerDisplayed = false;
        private AdManager.BannerPosiiton _bannerPosition = AdManager.BannerPosiiton.BOTTOM;

        #endregion

        #region MREC Ad

        private bool _isInitedMREC;
        private bool _isLoadedMREC = false;
        private bool _isShowingMREC = false;

        #endregion

        #endregion

        #region INTERFACE FUNCTIONS

        public void OnApplicationPause(bool pauseStatus)
        {

        }

        public void Init()
        {
            InitializeInterstitialAds();
            InitializeRewardedAds();
            InitializeBannerAds();
            InitializeMREC();

            MaxSdkCallbacks.OnSdkInitializedEvent += OnSdkInitialized;
            MaxSdk.SetHasUserConsent(UMPHelper.CanRequestAds);
            MaxSdk.InitializeSdk();
        }

        private void PrintWaterfallInfo(string AdType, MaxSdkBase.WaterfallInfo info, bool isFail, ref FuncLogPrinter printer)
        {
            if (info == null) return;

            var _adType = AdType.ToLower();

#if SC_LOG
            printer.Print(_adType + $" name : {info.Name}");
            printer.Print(_adType + $" network : {info.NetworkName}");
            printer.Print(_adType + $" AD Unit ID : {info.WaterfallAdUnits[info.WaterfallAdUnits.Count - 1].AdUnitId}");
            printer.Print(_adType + $" Fail Reason : {info.WaterfallAdUnits[info.WaterfallAdUnits.Count - 1].ErrorCode}");
            printer.Print(_adType + $" Latency Illias : {info.WaterfallAdUnits[info.WaterfallAdUnits.Count - 1].LatencyMillis} " + (isFail ? "FAIL" : "SUCCESS"));
#endif
        }

        #endregion

        #region Interstitial Ad Methods

        private void InitializeInterstitialAds()
        {
            MaxSdkCallbacks.Interstitial.OnAdClickedEvent += InterstitialAdClickedEvent; // Ad clicked.
            MaxSdkCallbacks.Interstitial.OnAdClosedEvent += InterstitialAdClosedEvent; // Ad hidden from screen. Auto reload it.
            MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += InterstitialAdShowFailedEvent; // Ad failed to show. Auto reload it.
            MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent += InterstitialAdOpenedEvent; // Ad displayed, Close callback cannot be guaranteed, So this event allows us to catch events other than Close.
            MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += InterstitialAdLoadFailedEvent; // Ad failed to load. Reload it after a delay.
            MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += InterstitialAdReadyEvent; // Interstitial ad is ready to be shown. MaxInterstitialAd.IsReady(interstitialAdUnitId) will now return 'true'
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += HandleAdRevenuePaidEvent_Interstitial; // Ad impression: track revenue
        }

        private void InterstitialAdReadyEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            // Interstitial ad is ready to be shown. MaxInterstitialAd.IsReady(interstitialAdUnitId) will now return 'true'

#if SC_LOG

            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Interstitial", adInfo.WaterfallInfo, false, ref logPrinter);

            logPrinter.Print("Load Interstitial");

#endif
            AnalyticsSender.AdsInterstitialEvent?.Loaded(adUnitId);
            _interstitialLoadedTime = Time.realtimeSinceStartup;
            _interstitialLoaded = true;
            _retryAttempt = 0;

            if (_interstitialShow == true)
            {
                MaxSdk.ShowInterstitial(InterstitialAdUnitId);
            }
        }

        private void InterstitialAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.developerLog = true;
            logPrinter.Print("Interstitial:OnAdLoadFailedEvent");
            logPrinter.Print($"ad unit ID :  {errorInfo.AdLoadFailureInfo}");
            logPrinter.Print($"error code :  {errorInfo.Code}");
            logPrinter.Print($"Error Message :  {errorInfo.Message}");

            PrintWaterfallInfo("Interstitial", errorInfo.WaterfallInfo, true, ref logPrinter);
#endif
            AnalyticsSender.AdsInterstitialEvent?.FailedToLoad(adUnitId, EErrorFromType.MaxSdk, (int)errorInfo.Code, errorInfo.Message);
            _retryAttempt++;
            _interstitialTryLoad = false;

            var delayTime = (float)(Math.Clamp(_retryAttempt, 0, 4) * 10.0);

            UpdateScheduler.StartCoroutine(AdManager.Inst.gameObject, CoLoadAgainInterstitial(delayTime));
        }

        // This method is called when the ad fails to display.
        private void InterstitialAdShowFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.developerLog = true;
            logPrinter.Print("Interstitial:OnAdLoadFailedEvent");
            logPrinter.Print($"ad unit ID : {errorInfo.AdLoadFailureInfo}");
            logPrinter.Print($"error code : {errorInfo.Code}");
            logPrinter.Print($"Error Message : {errorInfo.Message}");

            PrintWaterfallInfo("Interstitial", adInfo.WaterfallInfo, true, ref logPrinter);
#endif

            AnalyticsSender.AdsInterstitialEvent?.FailedToShow(_interstitialPlacement, EErrorFromType.MaxSdk, (int)errorInfo.Code, errorInfo.Message);
            DispatchInterstitial(false);
        }

        // This method is called when the ad is clicked.
        private void InterstitialAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Interstitial", adInfo.WaterfallInfo, false, ref logPrinter);
#endif
            AnalyticsSender.AdsInterstitialEvent?.Click(adUnitId);
        }

        // This method is called when the ad is opened.
        private void InterstitialAdOpenedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AnalyticsSender.AdsInterstitialEvent?.Show(_interstitialPlacement);
            AdManager.SetAdDisplayed();
        }

        // This method is called when the ad is closed.
        private void InterstitialAdClosedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AnalyticsSender.AdsInterstitialEvent?.Complete(_interstitialPlacement);
            DispatchInterstitial(true);
        }

        public void LoadInterstitial()
        {
            if (_interstitialLoaded == true || _interstitialTryLoad == true)
            {
                return;
            }
            _interstitialTryLoad = true;

            if (AdManager.Inst.useAmazon)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Max with Amazon Load Interstitial");
#endif
                LoadMaxWithAmazonInterstitialAd();
            }
            else
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Max Load Interstitial");
#endif
                MaxSdk.LoadInterstitial(InterstitialAdUnitId);
            }
        }

        public bool IsInterstitialReady()
        {
            if (AdManager.Inst.useAmazon)
            {
                return _loadedAmazonInterstitial && _interstitialLoaded;
            }

            return MaxSdk.IsInterstitialReady(InterstitialAdUnitId) == false ? _interstitialLoaded : true;
        }

        public void ShowInterstitial(Action<bool> callback, string interstitialPlacement = "", bool waitUntilLoaded = true, float timeOut = 5f)
        {
            _interstitialPlacement = interstitialPlacement;

            if (_interstitialShow == true)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Interstitial is Showing");
#endif
                return;
            }

            if (_interstitialLoadedTime + AdManager.Inst.expirationTime < Time.realtimeSinceStartup)
            {
                _interstitialLoaded = false;
            }

            _interstitialCallback = callback;
            _interstitialShow = true;
            _interstitialDisplayed = false;

            if (_interstitialLoaded == true)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Interstitial Load Success - ShowAd");
#endif
                if (AdManager.Inst.useMax)
                {
                    MaxSdk.ShowInterstitial(InterstitialAdUnitId);
                }
                else if (AdManager.Inst.useAmazon)
                {
                    _interstitialLoaded = false;
                    _loadedAmazonInterstitial = false;
                    if (MaxSdk.IsInterstitialReady(InterstitialAdUnitId) == false)
                    {
                        DispatchInterstitial(false);
#if SC_LOG
                        logPrinter.Print("Fail Amazon - Interstitial show Applovin fail");
#endif
                        return;
                    }

                    MaxSdk.ShowInterstitial(InterstitialAdUnitId);
                }
            }
            else
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Interstitial is Loading...Wait until load");
#endif
            }

            if (_interstitialTimeOut != null)
            {
                UpdateScheduler.CancelCoroutine(_interstitialTimeOut);
                _interstitialTimeOut = null;
            }

            _interstitialTimeOut = UpdateScheduler.StartCoroutine(AdManager.Inst.gameObject, CoCheckShowInterstitialTimeout());

            System.Collections.IEnumerator CoCheckShowInterstitialTimeout()
            {
                yield return new WaitForSeconds(timeOut);

                if (_interstitialShow == false || _interstitialLoaded == true)
                {
                    yield break;
                }

                DispatchInterstitial(false);
            }
        }

        public void CancelInterstitial()
        {
            if (_interstitialTimeOut != null)
            {
                UpdateScheduler.CancelCoroutine(_interstitialTimeOut);
                _interstitialTimeOut = null;
            }

            var callback = _interstitialCallback;
            _interstitialCallback = null;
            _interstitialLoaded = false;
            _interstitialShow = false;
            _interstitialTryLoad = false;

            UpdateScheduler.reservedJob.Reserve(UpdateScheduler.reservedJobID, true,
            delegate
            {
                LoadInterstitial();
            });

            if (callback != null)
            {
                callback(_interstitialDisplayed);
                _interstitialDisplayed = false;
            }
        }

        public void HideInterstitial()
        {
            Debug.LogFormat("Lanlezo.Ads.HideInterstitialVideo()");
        }

        private void DispatchInterstitial(bool isShowed)
        {
            if (_interstitialCallback != null)
            {
                _interstitialDisplayed = isShowed;
                CancelInterstitial();
            };
        }

        #endregion

        #region Reward Ad Methods

        private void InitializeRewardedAds()
        {
            // Reward
            MaxSdkCallbacks.Rewarded.OnAdClickedEvent += RewardedVideoAdClickedEvent; // Ad clicked.
            MaxSdkCallbacks.Rewarded.OnAdClosedEvent += RewardedVideoAdClosedEvent; // Ad hidden from screen. Auto reload it.
            MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += RewardedVideoAdShowFailedEvent; // Ad failed to show. Auto reload it.
            MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayedEvent; // Ad displayed, Close callback cannot be guaranteed, So this event allows us to catch events other than Close.
            MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardedAdFailedEvent; // Ad failed to load. Reload it after a delay.
            MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoadedEvent; // Rewarded ad is ready to be shown. MaxRewardedAd.IsReady(rewardedAdUnitId) will now return 'true'

            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += RewardedVideoAdRewardedEvent; // Rewarded ad was displayed and user should receive the reward
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += HandleAdRevenuePaidEvent_Reward; // Ad impression: track revenue
        }

        private void OnRewardedAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Rewards", adInfo.WaterfallInfo, false, ref logPrinter);
#endif
            AnalyticsSender.AdsRewardedVideoEvent?.Loaded(adUnitId);
        }

        private void OnRewardedAdFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.developerLog = true;
            logPrinter.Print("Reward:OnAdLoadFailedEvent");
            logPrinter.Print($"ad unit ID :  {errorInfo.AdLoadFailureInfo}");
            logPrinter.Print($"error code :  {errorInfo.Code}");
            logPrinter.Print($"Error Message :  {errorInfo.Message}");
            PrintWaterfallInfo("Rewards", errorInfo.WaterfallInfo, true, ref logPrinter);
#endif
            AnalyticsSender.AdsRewardedVideoEvent?.FailedToLoad(adUnitId, EErrorFromType.MaxSdk, (int)errorInfo.Code, errorInfo.Message);
            _retryAttempt++;

            var delayTime = (float)(Math.Clamp(_retryAttempt, 0, 4) * 10.0);

            UpdateScheduler.StartCoroutine(AdManager.Inst.gameObject, CoLoadAgainRewardedAd(delayTime));
        }

        private void RewardedVideoAdShowFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.developerLog = true;
            logPrinter.Print("Rewards:OnAdLoadFailedEvent");
            logPrinter.Print($"ad unit ID : {errorInfo.AdLoadFailureInfo}");
            logPrinter.Print($"error code : {errorInfo.Code}");
            logPrinter.Print($"Error Message : {errorInfo.Message}");
            PrintWaterfallInfo("Rewards", adInfo.WaterfallInfo, true, ref logPrinter);
#endif
            AnalyticsSender.AdsRewardedVideoEvent?.FailedToShow(_rewardedPlacement, EErrorFromType.MaxSdk, (int)errorInfo.Code, errorInfo.Message);
            _rewardedVideoShow = false;
            _rewardedVideoCallback?.Invoke(AdManager.Code.FAIL);
            DispatchRewardedVideo();
        }

        private void OnRewardedAdDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AnalyticsSender.AdsRewardedVideoEvent?.Show(_rewardedPlacement);
            AdManager.SetAdDisplayed();
        }

        private void RewardedVideoAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AnalyticsSender.AdsRewardedVideoEvent?.Click(adUnitId);
        }

        private void RewardedVideoAdClosedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            if (_isRewarded)
            {
                _isRewarded = false;

                _rewardedVideoCallback(AdManager.Code.REWARED);
                _rewardedVideoCallback = null;
                _rewardedVideoShow = false;

                DispatchRewardedVideo();
            }
            else
            {
                AnalyticsSender.AdsRewardedVideoEvent?.FailedToComplete(_rewardedPlacement, default(ErrorInfo));
                _rewardedVideoShow = false;
                _rewardedVideoCallback?.Invoke(AdManager.Code.CANCEL);
                DispatchRewardedVideo();
            }
        }

        private void RewardedVideoAdRewardedEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo)
        {
            AnalyticsSender.AdsRewardedVideoEvent?.Complete(_rewardedPlacement);
            _isRewarded = true;
        }

        private void LoadRewardedAd()
        {
            if (AdManager.Inst.useAmazon)
            {
                LoadMaxWithAmazonRewardedAd();
            }
            else
            {
                LoadMaxRewardedAd();
            }
        }

        private void LoadMaxWithAmazonRewardedAd()
        {
            var request = AmazonAds.CreateAdRequest();
            var adSlot = AmazonSetting.Instance.RewardedVideoSlotId;
            var adSize = AmazonAds.AdSize.CreateVideoSize(); //Amazon's AdSize to be displayed

            _isLoadedAmazonRewardedVideo = false;

            request.AddAdSlot(new AmazonAds.AdSlot(adSlot, adSize, AmazonAds.AdType.Video));

            AmazonAds.LoadAd(request, OnAmazonRewardedLoaded, OnAmazonRewardedFailed);
        }

        private void LoadMaxRewardedAd()
        {
            MaxSdk.LoadRewardedAd(RewardedAdUnitId);
        }

        private void LoadMaxWithAmazonInterstitialAd()
        {
            var request = AmazonAds.CreateAdRequest();
            var adSlot = AmazonSetting.Instance.InterstitialSlotId;
            var adSize = AmazonAds.AdSize.CreateInterstitialSize();

            _loadedAmazonInterstitial = false;

            request.AddAdSlot(new AmazonAds.AdSlot(adSlot, adSize, AmazonAds.AdType.Interstitial));

            AmazonAds.LoadAd(request, OnAmazonInterstitialLoaded, OnAmazonInterstitialFailed);
        }

        public bool IsRewardedVideoReady()
        {
            if (AdManager.Inst.isTestAd == true)
                return true;
            return MaxSdk.IsRewardedAdReady(RewardedAdUnitId);
        }

        public void ShowRewardedVideo(Action<AdManager.Code> callback, string placement = "", bool waitUntilLoaded = true, float timeOut = 5f)
        {
            _rewardedPlacement = placement;

            if (_rewardedVideoShow == true)
            {
                return;
            }

            _rewardedVideoCallback = callback;

            _isRewarded = false;
            _rewardedVideoShow = true;

            if (MaxSdk.IsRewardedAdReady(RewardedAdUnitId) == false)
            {
                _rewardedVideoCallback(AdManager.Code.LOAD_FAIL);
                _rewardedVideoCallback = null;
                _rewardedVideoShow = false;
                DispatchRewardedVideo();
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("RewardVideo show Applovin Rewarded Fail - No Ready");
#endif
                return;
            }

            MaxSdk.ShowRewardedAd(RewardedAdUnitId);

#if SC_LOG
            var logPrinter1 = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter1.Print("Rewarded Ad Showed Call");
#endif
        }

        private void CancelRewardedVideo()
        {
            AdManager.SetAdDisplayed();

            _isRewarded = false;
            _rewardedVideoShow = false;
            _rewardedVideoCallback(AdManager.Code.FAIL);
            _rewardedVideoCallback = null;
        }

        private void DispatchRewardedVideo()
        {
            _rewardedVideoCallback = null;
            UpdateScheduler.reservedJob.Reserve(UpdateScheduler.reservedJobID, true,
                delegate
                {
                    LoadRewardedAd();
                });
        }

        #endregion

        #region Banner Ad Methods

        private void InitializeBannerAds()
        {
            MaxSdkCallbacks.Banner.OnAdClickedEvent += BannerAdClickedEvent; // Ad clicked. Use this to track clicks
            MaxSdkCallbacks.Banner.OnAdLoadFailedEvent += BannerAdLoadFailedEvent; // Max fail to load. Use this to track output source
            MaxSdkCallbacks.Banner.OnAdLoadedEvent += BannerAdLoadedEvent; // Max Load has finished. Use this to adjust loading appearance
            MaxSdkCallbacks.Banner.OnAdRevenuePaidEvent += HandleAdRevenuePaidEvent_Banner; // Ad impression. Use this to track revenue
        }

        private void BannerAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Banner", adInfo.WaterfallInfo, false, ref logPrinter);
#endif
            AnalyticsSender.AdsBannerEvent?.Loaded(adUnitId);
            _bannerProcLoading = false;
            _bannerLoaded = true;
            _bannerReservedShow = false;

            if (_bannerShow == true)
            {
                MaxSdk.ShowBanner(BannerAdUnitId);
            }
        }

        private void BannerAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.developerLog = true;
            logPrinter.Print("Banner:BannerAdLoadFailedEvent");
            logPrinter.Print($"ad unit ID :  {errorInfo.AdLoadFailureInfo}");
            logPrinter.Print($"error code :  {errorInfo.Code}");
            logPrinter.Print($"Error Message :  {errorInfo.Message}");
            PrintWaterfallInfo("Banner", errorInfo.WaterfallInfo, true, ref logPrinter);

            logPrinter.Print("Banner Load Failed");
#endif
            AnalyticsSender.AdsBannerEvent?.FailedToLoad(adUnitId, EErrorFromType.MaxSdk, (int)errorInfo.Code, errorInfo.Message);
            _bannerProcLoading = false;
        }

        // This method is called when an ad is clicked.
        private void BannerAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Banner", adInfo.WaterfallInfo, false, ref logPrinter);
#endif
            AnalyticsSender.AdsBannerEvent?.Click(adUnitId);
        }

        public void LoadBanner(AdManager.BannerPosiiton position)
        {
            if (AdManager.Inst.isAdDisplayed == true)
            {
                return;
            }

            if (_bannerShow == false && _bannerLoaded == false)
            {
                _bannerPosition = position;
            }

            if (_bannerProcLoading == false && _bannerLoaded == false)
            {
                _bannerProcLoading = true;

#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                PrintWaterfallInfo("Banner", null, true, ref logPrinter);

                logPrinter.Print("Load Banner");
#endif
                CreateMaxBanner();
            }
        }

        private void CreateMaxBannerWithAmazon()
        {
            var request = AmazonAds.CreateAdRequest();
            var adSlot = AmazonAds.AdSlot.Create300x250();

            adSlot.SetResponseCallback(OnAmazonBannerLoaded, OnAmazonBannerFailed);

            byte orientation = 0x10; // portrait
            AmazonAds.AdOptions options = new AmazonAds.AdOptions(AmazonAds.AdOptions.CustomTargeting(orientation));

            MaxSdk.CreateBanner(BannerAdUnitId, MaxSdkBase.BannerPosition.BottomRight);
            MaxSdk.StopBannerAutoRefresh(BannerAdUnitId);
            options.fetchTimeout = 5000;
            AmazonAds.LoadAd(request, options);

        }

        private void CreateMaxBanner()
        {
#if !UNITY_IOS
            MaxSdk.CreateBanner(BannerAdUnitId, MaxSdkBase.BannerPosition.BottomCenter);
#else
            MaxSdk.CreateBanner(BannerAdUnitId, MaxSdkBase.BannerPosition.BottomCenter);
#endif
            MaxSdk.StopBannerAutoRefresh(BannerAdUnitId);
        }

        private void LoadMaxBanner()
        {
            MaxSdk.LoadBanner(BannerAdUnitId);
        }

        public void HideBanner()
        {
            if (_bannerShow == false)
            {
                return;
            }

            _bannerShow = false;

#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print("Hide Banner");
#endif
            MaxSdk.HideBanner(BannerAdUnitId);
        }

        public void ShowBanner()
        {
            if (AdManager.Inst.isAdDisplayed == true)
            {
                return;
            }

            if (_bannerShow == true)
            {
                return;
            }

            _bannerShow = true;

            if (_bannerLoaded == false)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Reservation Show Banner");
#endif
                LoadBanner(_bannerPosition);
            }
            else
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Show Banner");
#endif
                MaxSdk.ShowBanner(BannerAdUnitId);
            }
        }

        #endregion

        #region MREC Ad Methods

        public bool IsMRECReady()
        {
            return _isLoadedMREC;
        }

        public void ShowMREC()
        {
            if (_isShowingMREC) return;

            _isShowingMREC = true;

            if (_isLoadedMREC == false)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Load and ready for Show MREC");
#endif
                CreateMREC();
            }
            else
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print("Show MREC");
#endif
                CreateMREC();
            }
        }

        public void HideMREC()
        {
            if (_isShowingMREC == false) return;

            _isShowingMREC = false;

#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print("Hide MREC");
#endif
            MaxSdk.HideMRec(MRECAdUnitId);
        }

        /// <summary>
        /// Creates the MREC view (which loads it) unless it is loaded, and shows it; it appears once loaded.
        /// </summary>
        private void CreateMREC()
        {
            if (_isLoadedMREC == false)
            {
                MaxSdk.CreateMRec(MRECAdUnitId, MaxSdkBase.AdViewPosition.Centered);
            }
            ShowMaxMRec();
        }

        private void ShowMaxMRec()
        {
            MaxSdk.ShowMRec(MRECAdUnitId);
        }

        private void InitializeMREC()
        {
            // MREC Banner Ad Callbacks
            MaxSdkCallbacks.MRec.OnAdLoadedEvent += OnMRecAdLoadedEvent;
            MaxSdkCallbacks.MRec.OnAdLoadFailedEvent += OnMRecAdLoadFailedEvent;
            MaxSdkCallbacks.MRec.OnAdClickedEvent += OnMRecAdClickedEvent;
            MaxSdkCallbacks.MRec.OnAdRevenuePaidEvent += OnMRecAdRevenuePaidEvent;
            MaxSdkCallbacks.MRec.OnAdExpandedEvent += OnMRecAdExpandedEvent;
            MaxSdkCallbacks.MRec.OnAdCollapsedEvent += OnMRecAdCollapsedEvent;

            _isInitedMREC = true;
        }

        private void OnMRecAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            _isLoadedMREC = true;
        }

        private void OnMRecAdLoadFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo error)
        {
            _isLoadedMREC = false;

#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print("MRec Load Failed");
#endif
            LoadInterstitial();
        }

        private void OnMRecAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        private void OnMRecAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        private void OnMRecAdExpandedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        private void OnMRecAdCollapsedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo) { }

        #endregion

        #region Revenue Logging

        private void HandleAdRevenuePaidEvent_Banner(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            string networkName = adInfo.NetworkName;                                                     // Display name of the network that showed the ad (e.g. "AdColony")
            string NetworkPlacement = adInfo.NetworkPlacement;                                             // The placement ID from the network that showed the ad
            string creativeIdentifier = adInfo.CreativeIdentifier;                                          // The creative ID of the ad. Empty string if the network does not provide creative IDs
            double revenue = adInfo.Revenue;                                                                   // The revenue value may be an estimate or ecpm. If revenue is bid-specific, revenuePrecision will be "exact".
            string revenuePrecision = adInfo.RevenuePrecision;                                           // - "exact" - This is the exact revenue for this impression. For example, this is always the case for programmatic networks.
                                                                                                         // - "estimated" - This is an estimated revenue for this impression. In some cases the platform may receive exact，Such as the reporting API for the network
                                                                                                         // - "publisher_defined" - This is the ecpm / eCPM override value you specified.
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print(string.Format("[P][O] HandleAdRevenuePaidEvent_Banner, money[{0}], oid[{1}], net[{2}], status[{3}]", revenue.ToString(), revenuePrecision, creativeIdentifier, NetworkPlacement));
#endif
            AnalyticsSender.AdsBannerEvent?.RevenuePaid(adUnitId, new RevenuePaidInfo(networkName, adUnitId, adUnitId, NetworkPlacement, revenue));
        }

        private void HandleAdRevenuePaidEvent_Reward(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            string networkName = adInfo.NetworkName;                                                     // Display name of the network that showed the ad (e.g. "AdColony")
            string NetworkPlacement = adInfo.NetworkPlacement;                                             // The placement ID from the network that showed the ad
            string creativeIdentifier = adInfo.CreativeIdentifier;                                          // The creative ID of the ad. Empty string if the network does not provide creative IDs
            double revenue = adInfo.Revenue;                                                                   // The revenue value may be an estimate or ecpm. If revenue is bid-specific, revenuePrecision will be "exact".
            string revenuePrecision = adInfo.RevenuePrecision;                                           // - "exact" - This is the exact revenue for this impression. For example, this is always the case for programmatic networks.
                                                                                                         // - "estimated" - This is an estimated revenue for this impression. In some cases the platform may receive exact，Such as the reporting API for the network
                                                                                                         // - "publisher_defined" - This is the ecpm / eCPM override value you specified.
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print(string.Format("[P][O] HandleAdRevenuePaidEvent_Reward, money[{0}], oid[{1}], net[{2}], status[{3}]", revenue.ToString(), revenuePrecision, creativeIdentifier, NetworkPlacement));
#endif
            AnalyticsSender.AdsRewardedVideoEvent?.RevenuePaid(adUnitId, new RevenuePaidInfo(networkName, adUnitId, _rewardedPlacement, NetworkPlacement, revenue));
        }

        private void HandleAdRevenuePaidEvent_Interstitial(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            string networkName = adInfo.NetworkName;                                                     // Display name of the network that showed the ad (e.g. "AdColony")
            string NetworkPlacement = adInfo.NetworkPlacement;                                             // The placement ID from the network that showed the ad
            string creativeIdentifier = adInfo.CreativeIdentifier;                                          // The creative ID of the ad. Empty string if the network does not provide creative IDs
            double revenue = adInfo.Revenue;                                                                   // The revenue value may be an estimate or ecpm. If revenue is bid-specific, revenuePrecision will be "exact".
            string revenuePrecision = adInfo.RevenuePrecision;                                           // - "exact" - This is the exact revenue for this impression. For example, this is always the case for programmatic networks.
                                                                                                         // - "estimated" - This is an estimated revenue for this impression. In some cases the platform may receive exact，Such as the reporting API for the network
                                                                                                         // - "publisher_defined" - This is the ecpm / eCPM override value you specified.
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print(string.Format("[P][O] HandleAdRevenuePaidEvent_Interstitial, money[{0}], oid[{1}], net[{2}], status[{3}]", revenue.ToString(), revenuePrecision, creativeIdentifier, NetworkPlacement));
#endif
            AnalyticsSender.AdsInterstitialEvent?.RevenuePaid(adUnitId, new RevenuePaidInfo(networkName, adUnitId, _interstitialPlacement, NetworkPlacement, revenue));
        }

        #endregion

        private void OnSdkInitialized(MaxSdkBase.SdkConfiguration sdkConfiguration)
        {
            // AppLovin SDK is initialized, configure and start loading ads.
            LoadInterstitial();
            LoadRewardedAd();

#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            PrintWaterfallInfo("Sdk", null, false, ref logPrinter);

            logPrinter.Print($"MAX SDK Initialized");
            logPrinter.Print($"Applovin Configuration is Success : {sdkConfiguration.ConsentFlowUserGeography}");
#endif

            if (MaxSdkBase.ConsentFlowUserGeography.Gdpr == sdkConfiguration.ConsentFlowUserGeography)
            {
                Debug.Log("GDPR is Applicable in Region");
            }
            else if (MaxSdkBase.ConsentFlowUserGeography.Other == sdkConfiguration.ConsentFlowUserGeography)
            {
                Debug.Log("GDPR is not Applicable in User Region");
            }
            else
            {
                Debug.Log("UNKNOWN GDPR Applicable status");
            }
        }

        private System.Collections.IEnumerator CoLoadAgainInterstitial(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            LoadInterstitial();
        }

        private void OnAmazonInterstitialLoaded(AmazonAds.AdResponse r_)
        {
            var maxSdkAd = new List<IntPtr>();
            var mediatorField1 = new List<string>();

            var rExtraField = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v1", out var x1)) ? x1 : ""; //"cpm-zone-id0=300250";
            var rExtraField2 = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v2", out var x2)) ? x2 : ""; //"cpm-ad-format0=370250,cpm-prA0=2.37889";

            var re1 = "cpm-zone-id[0-9]+=[0-9]+";

            foreach (Match match in Regex.Matches(rExtraField, re1))
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field1 Band size : {match}");
#endif
                mediatorField1.Add(match.Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1].Trim());
            }

            short index = 0;

            foreach (var item in mediatorField1)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field2 Interstitial String : {item}");
#endif
                var cpmAdFormat0 = Regex.Match(rExtraField2, $@"cpm-ad-format{index}=\d+").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];
                var cpmPrA0 = Regex.Match(rExtraField2, $@"cpm-prA{index}=((\.)?\d+\.?\.?\d?\d)").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];

#if SC_LOG
                logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field2 Interstitial bad Size : {cpmAdFormat0} ");
                logPrinter.Print($"Amazon Field2 Price : {cpmPrA0}");
#endif

                maxSdkAd.Add(new IntPtr((int)(float.Parse(cpmPrA0, CultureInfo.InvariantCulture) * 100)));
                index++;
            }

            MaxSdk.SetMediationProvider("AMAZON");

            MaxSdk.SetInterstitialExtraParameter(InterstitialAdUnitId, "amazon_ad_response", r_.GetAdResponse());
            MaxSdk.SetInterstitialExtraParameter(InterstitialAdUnitId, "amazon_ad_price_points_list", String.Join(",", maxSdkAd.ConvertAll<String>((IntPtr ptr) => ptr.ToString())));

#if SC_LOG
            var logPrinter1 = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter1.Print($"Amazon Load - slot id : {r_.GetAdSlot()}");
#endif
            _loadedAmazonInterstitial = true;
            MaxSdk.LoadInterstitial(InterstitialAdUnitId);
        }

        private void OnAmazonInterstitialFailed(AmazonAds.AdError r_)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print($"Amazon Load Interstitial fail - {r_.GetMessage()}");
#endif
            _loadedAmazonInterstitial = false;

            MaxSdk.LoadInterstitial(InterstitialAdUnitId);
        }

        private System.Collections.IEnumerator CoDelayedLoadRewardedAd()
        {
            yield return new WaitForSeconds(0.5F * 2);

            _bannerReservedShow = true;

            LoadMaxRewardedAd();
        }

        private void OnAmazonRewardedLoaded(AmazonAds.AdResponse r_)
        {
            var maxSdkAd = new List<IntPtr>();
            var mediatorField1 = new List<string>();

            var rExtraField = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v1", out var x1)) ? x1 : ""; //"cpm-zone-id0=300250";
            var rExtraField2 = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v2", out var x2)) ? x2 : ""; //"cpm-ad-format0=370250,cpm-prA0=2.37889";

            var re1 = "cpm-zone-id[0-9]+=[0-9]+";

            foreach (Match match in Regex.Matches(rExtraField, re1))
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field1 Band size : {match}");
#endif
                mediatorField1.Add(match.Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1].Trim());
            }

            short index = 0;

            foreach (var item in mediatorField1)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field2 reward String : {item}");
#endif
                var cpmAdFormat0 = Regex.Match(rExtraField2, $@"cpm-ad-format{index}=\d+").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];
                var cpmPrA0 = Regex.Match(rExtraField2, $@"cpm-prA{index}=((\.)?\d+\.?\.?\d?\d)").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];

#if SC_LOG
                logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field2 reward bad size : {cpmAdFormat0} ");
                logPrinter.Print($"Amazon Field2 Price : {cpmPrA0}");
#endif
                maxSdkAd.Add(new IntPtr((int)(float.Parse(cpmPrA0, CultureInfo.InvariantCulture) * 100)));
                index++;
            }

            MaxSdk.SetMediationProvider("AMAZON");

            MaxSdk.SetRewardedExtraParameter(RewardedAdUnitId, "amazon_ad_response", r_.GetAdResponse());
            MaxSdk.SetRewardedExtraParameter(RewardedAdUnitId, "amazon_ad_price_points_list", String.Join(",", maxSdkAd.ConvertAll<String>((IntPtr ptr) => ptr.ToString())));
#if SC_LOG
            var logPrinter1 = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter1.Print($"Amazon Load - slot id : {r_.GetAdSlot()}");
#endif
            MaxSdk.LoadRewardedAd(RewardedAdUnitId);
        }

        private void OnAmazonRewardedFailed(AmazonAds.AdError r_)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print($"Amazon Load Reward Ad fail - {r_.GetMessage()}");
#endif
            _isLoadedAmazonRewardedVideo = true;

            MaxSdk.LoadRewardedAd(RewardedAdUnitId);
        }

        private System.Collections.IEnumerator CoLoadAgainRewardedAd(float delay)
        {
            yield return new WaitForSeconds(delay);

#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print("Reward ad reload");
#endif
            _isLoadedAmazonRewardedVideo = false;

            LoadRewardedAd();
        }

        private System.Collections.IEnumerator CoCheckShowRewardedTimeout(float timeOut, string placement)
        {
            yield return new WaitForSeconds(timeOut);

            if (_rewardedVideoShow == false)
            {
                yield break;
            }

            if (MaxSdk.IsRewardedAdReady(RewardedAdUnitId) == true)
            {
                yield break;
            }

            MaxSdk.HideMRec(RewardedAdUnitId);

            _rewardedVideoShow = false;
            _rewardedVideoCallback(AdManager.Code.TIME_OUT);
            DispatchRewardedVideo();

            yield break;
        }

        private void OnAmazonBannerLoaded(AmazonAds.AdResponse r_)
        {
            var maxSdkAd = new List<IntPtr>();
            var mediatorField1 = new List<string>();

            var rExtraField = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v1", out var x1)) ? x1 : ""; //"cpm-zone-id0=300250";
            var rExtraField2 = (r_.GetExtraHints().TryGetValue("x-amzn-dtb-extra-k-v2", out var x2)) ? x2 : ""; //"cpm-ad-format0=370250,cpm-prA0=2.37889";

            var re1 = "cpm-zone-id[0-9]+=[0-9]+";

            foreach (Match match in Regex.Matches(rExtraField, re1))
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field1 Band size : {match}");
#endif
                mediatorField1.Add(match.Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1].Trim());
            }

            short index = 0;

            foreach (var item in mediatorField1)
            {
#if SC_LOG
                var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
                logPrinter.Print($"Amazon Field2 Banner String : {item}");
#endif
                var cpmAdFormat0 = Regex.Match(rExtraField2, $@"cpm-ad-format{index}=\d+").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];
                var cpmPrA0 = Regex.Match(rExtraField2, $@"cpm-prA{index}=((\.)?\d+\.?\.?\d?\d)").Value.Split('=', StringSplitOptions.RemoveEmptyEntries)[1];

#if SC_LOG
                logPrinter.Print($"Amazon Field2 Banner Bad Size : {cpmAdFormat0} ");
                logPrinter.Print($"Amazon Field2 Price : {cpmPrA0}");
#endif

                maxSdkAd.Add(new IntPtr((int)(float.Parse(cpmPrA0, CultureInfo.InvariantCulture) * 100)));
                index++;
            }

            MaxSdk.SetMediationProvider("AMAZON");

            MaxSdk.SetBannerExtraParameter(BannerAdUnitId, "amazon_ad_response", r_.GetAdResponse());
            MaxSdk.SetBannerExtraParameter(BannerAdUnitId, "amazon_ad_price_points_list", String.Join(",", maxSdkAd.ConvertAll<String>((IntPtr ptr) => ptr.ToString())));

#if SC_LOG
            var logPrinter1 = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter1.Print($"Amazon Load - slot id : {r_.GetAdSlot()}");
#endif
            LoadMaxBanner();
        }

        private void OnAmazonBannerFailed(AmazonAds.AdError r_)
        {
#if SC_LOG
            var logPrinter = new FuncLogPrinter(_logPrinter, "ApplovinAdapter");
            logPrinter.Print($"Load banner fail - {r_.GetMessage()}");
            logPrinter.Print("Load banner fallback");
#endif
            _bannerProcLoading = false;

            LoadMaxBanner();
        }
    }
}
