using System;
using System.Collections.Generic;
using Firebase.Analytics;
using Lanlezo.Core.AnalyticsV2.Delegator;
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2
{
    /// <summary>
    /// AnalyticsSender가 Backend에게 직접 Event 데이터를 Send하는 방식에서
    /// 각 종류별 Event Delegator에 Event Instance를 위임하는 방식으로 변경.
    /// </summary>
    public static class AnalyticsSender
    {
        private static StageEventDelegator _stageEventDelegator;
        private static OpenAdEventDelegator _openAdEventDelegator;
        private static InterstitialEventDelegator _interstitialEventDelegator;
        private static RewardedEventDelegator _rewardedEventDelegator;
        private static BannerEventDelegator _bannerEventDelegator;
        private static NativeAdEventDelegator _nativeAdEventDelegator;
        private static ResourceEventDelegator _resourceEventDelegator;
        private static FunnelEventDelegator _funnelEventDelegator;
        private static CustomEventDelegator _customEventDelegator;
        private static PaymentEventDelegator _paymentEventDelegator;
        private static DesignEventDelegator _designEventDelegator;
        private static MobileNotificationEventDelegate _mobileNotificationEventDelegate;

        public static StageEventDelegator StageEvent => _stageEventDelegator;
        public static OpenAdEventDelegator AdsAppOpen => _openAdEventDelegator;
        public static InterstitialEventDelegator AdsInterstitialEvent => _interstitialEventDelegator;
        public static RewardedEventDelegator AdsRewardedVideoEvent => _rewardedEventDelegator;
        public static BannerEventDelegator AdsBannerEvent => _bannerEventDelegator;
        public static NativeAdEventDelegator NativeAdEvent => _nativeAdEventDelegator;
        public static ResourceEventDelegator ResourceEvent => _resourceEventDelegator;
        public static FunnelEventDelegator FunnelEvent => _funnelEventDelegator;
        public static CustomEventDelegator CustomEvent => _customEventDelegator;
        public static PaymentEventDelegator PaymentEvent => _paymentEventDelegator;
        public static DesignEventDelegator DesignEvent => _designEventDelegator;
        public static MobileNotificationEventDelegate MobileNotificationEvent => _mobileNotificationEventDelegate;

        public static bool IsInited { get => _isInited; private set => _isInited = value; }
        public static AnalyticsV2Settings Settings => _settings;
        private static AnalyticsV2Settings _settings;
        private const string ASSET_FILE_NAME = "AnalyticsV2Settings";
        private const string KEY_IsNotWatchedRewardedAdsYet = "sa_s_key_inwray";
        private static bool _isInited;
        public const string ADS_SDK_NAME = "applovin";
        private static Dictionary<string, CustomEventStringParam> _userPropertySet_String;
        private static Dictionary<string, CustomEventLongParam> _userPropertySet_Long;
        private static Dictionary<string, CustomEventDoubleParam> _userPropertySet_Double;

        #region [Init]
        public static void Init()
        {
            if (IsInited)
            {
#if SC_ENABLED_ANALYTICS_V2_DEBUG_MODE
                UnityEngine.Debug.LogFormat("{0} - AnalyticsV2.Init skip, is already inited!", DateTime.UtcNow);
#endif
                return;
            }

            LoadSettings();
            // Delegator 초기화
            InitDelegator(ref _stageEventDelegator);
            InitDelegator(ref _openAdEventDelegator);
            InitDelegator(ref _interstitialEventDelegator);
            InitDelegator(ref _rewardedEventDelegator);
            InitDelegator(ref _bannerEventDelegator);
            InitDelegator(ref _nativeAdEventDelegator);
            InitDelegator(ref _resourceEventDelegator);
            InitDelegator(ref _funnelEventDelegator);
            InitDelegator(ref _customEventDelegator);
            InitDelegator(ref _paymentEventDelegator);
            InitDelegator(ref _designEventDelegator);
            InitDelegator(ref _mobileNotificationEventDelegate);

            MobileNotificationEvent.DispatchEvent();

#if SC_ENABLED_ANALYTICS_V2_DEBUG_MODE
            UnityEngine.Debug.LogFormat("{0} - AnalyticsV2.Init end!", DateTime.UtcNow);
#endif

        //NOTE : 로컬 데이터 파일 없을 때만 사용하고 있어서 최초 실행시만 안전하게 한번 더 체크
            if (IsSendedEvent("first_open_event") == false)
            {
                SendFirstOpenEvent();
                SetSendedEvent("first_open_event");
            }
 
            IsInited = true;
        }

        #endregion

        public static void OnApplicationPause(bool pauseStatus, string placement)
        {
            if (AdsAppOpen == null)
            {
                return;
            }

            if (AdsRewardedVideoEvent == null)
            {
                return;
            }

            if (AdsInterstitialEvent == null)
            {
                return;
            }

            // 게임에 복귀하는 시점에 이벤트 추적을 시작한다.
            bool isOpenAdLoaded = AdsAppOpen.IsLoaded();

            if (pauseStatus == false)
            {
                bool isRewardedVideoAdLoaded = AdsRewardedVideoEvent.IsLoaded(out _);
                bool isInterstitialAdLoaded = AdsInterstitialEvent.IsLoaded(out _);
                if (isOpenAdLoaded || isRewardedVideoAdLoaded || isInterstitialAdLoaded)
                {
                    AdsAppOpen.StartEventTracking(placement);
                }

                if (isOpenAdLoaded)
                {
                    AdsAppOpen.Prompt(placement);
                }
            }
            else
            {
                AdsAppOpen.StopEventTracking();
            }
        }

        #region [Private Functions]
        private static void SendFirstOpenEvent()
        {
            if (!IsSendedEvent("first_open_event"))
            {
                StageEvent.DispatchCustom("first_open_event");
            }
        }
        #endregion

        #region [Init Task]
        private static void LoadSettings()
        {
            _settings = Resources.Load<AnalyticsV2Settings>(ASSET_FILE_NAME);
            if (Settings == null || string.IsNullOrEmpty(Settings.AdjustAppToken))
            {
                throw new Exception("AnalyticsV2.Init failed, AdjustAppToken is null or empty!");
            }
        }

        #endregion

        #region [Init Delegator]
        private static void InitDelegator<T>(ref T delegator)
            where T : IEventDelegator, new()
        {
            // 기존 Delegator에 등록된 Delegate 정리
            delegator?.Release();
            delegator = new T();
            delegator.Init();
        }
        #endregion

        #region [send first_open_event]

        private static bool IsSendedEvent(string eventName) => PlayerPrefs.GetInt(eventName, 0) == 1;
        private static void SetSendedEvent(string eventName)
        {
            PlayerPrefs.SetInt(eventName, 1);
            PlayerPrefs.Save();
        }

        #endregion

        #region [for CustomEvent]

        public static void AddUserProperty(string key, string value)
        {
            if (_userPropertySet_String == null)
            {
                _userPropertySet_String = new Dictionary<string, CustomEventStringParam>();
            }

            if (_userPropertySet_String.ContainsKey(key))
            {
                _userPropertySet_String[key].value = value;
            }
            else
            {
                CustomEventStringParam newParam = CustomEvent.CreateUserPropertyString(key, value);
                newParam.isPermanent = true;
                _userPropertySet_String.Add(key, newParam);
            }
        }

        public static void RemoveUserProperty(string key, string value)
        {
            if (_userPropertySet_String == null)
            {
                return;
            }

            _userPropertySet_String.Remove(key);
        }

        public static void AddUserProperty(string key, long value)
        {
            if (_userPropertySet_Long == null)
            {
                _userPropertySet_Long = new Dictionary<string, CustomEventLongParam>();
            }

            if (_userPropertySet_Long.ContainsKey(key))
            {
                _userPropertySet_Long[key].value = value;
            }
            else
            {
                CustomEventLongParam newParam = CustomEvent.CreateUserPropertyLong(key, value);
                newParam.isPermanent = true;
                _userPropertySet_Long.Add(key, newParam);
            }
        }

        public static void RemoveUserProperty(string key, long value)
        {
            if (_userPropertySet_Long == null)
            {
                return;
            }

            _userPropertySet_Long.Remove(key);
        }

        public static void AddUserProperty(string key, double value)
        {
            if (_userPropertySet_Double == null)
            {
                _userPropertySet_Double = new Dictionary<string, CustomEventDoubleParam>();
            }

            if (_userPropertySet_Double.ContainsKey(key))
            {
                _userPropertySet_Double[key].value = value;
            }
            else
            {
                CustomEventDoubleParam newParam = CustomEvent.CreateUserPropertyDouble(key, value);
                newParam.isPermanent = true;
                _userPropertySet_Double.Add(key, newParam);
            }
        }

        public static void RemoveUserProperty(string key, double value)
        {
            if (_userPropertySet_Double == null)
            {
                return;
            }

            _userPropertySet_Double.Remove(key);
        }

        public static void TryAppendUserPropertiesToFBParam(List<Parameter> fbParams)
        {
            _TryAppendUserPropertiesToFBParam(_userPropertySet_String, t => fbParams.Add(t.ToParameter()));
            _TryAppendUserPropertiesToFBParam(_userPropertySet_Long, t => fbParams.Add(t.ToParameter()));
            _TryAppendUserPropertiesToFBParam(_userPropertySet_Double, t => fbParams.Add(t.ToParameter()));
        }

        public static void TryAppendUserPropertiesTo(Dictionary<string, string> dest)
        {
            _TryAppendUserPropertiesTo(_userPropertySet_String, dest);
            _TryAppendUserPropertiesTo(_userPropertySet_Long, dest);
            _TryAppendUserPropertiesTo(_userPropertySet_Double, dest);
        }

        private static void _TryAppendUserPropertiesToFBParam<T>(Dictionary<string, T> userPropertySet, Action<T> onAppend)
        {
            if (userPropertySet == null)
            {
                return;
            }

            foreach (var pair in userPropertySet)
            {
                onAppend(pair.Value);
            }
        }


        private static void _TryAppendUserPropertiesTo<T>(Dictionary<string, T> userPropertySet, Dictionary<string,string> dest)
        {
            if (userPropertySet == null)
            {
                return;
            }

            foreach (var pair in userPropertySet)
            {
                dest.Add(pair.Key, pair.Value.ToString());
            }
        }
        #endregion
    }
}
