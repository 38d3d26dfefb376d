/*
 * Runs one persistent, hidden GameObject that fronts an ad adapter for banners, MRECs,
 * interstitials and rewarded videos, and every public call goes through static members. Init
 * creates the object and the adapter once consent allows. Until then Enable stays false, so every
 * call does nothing or reports failure at once. Show requests store the caller's callback and hand
 * a static result method to the adapter. Update later delivers the stored result and clears the
 * callback so the next request can start. SetAdDisplayed records when and how often full-screen
 * ads appear, and that feeds the interval check that gates interstitials.
 */
using UnityEngine;
using System;

namespace Lanlezo.Ads
{
    public class AdManager : MonoBehaviour
    {
        public enum Code
        {
            NONE,
            REWARED,
            SUCCESS,
            FAIL,
            CANCEL,
            LOAD_FAIL,
            TIME_OUT,
        }

        private static AdManager singleton;
        private Adapter.IAdapter _adapter;

        public static AdManager Inst => singleton;

        /// <summary>
        /// The ad-unit ids, from the build settings.
        /// </summary>
        public AdSetting Setting { get; } = new AdSetting();

        /// <summary>
        /// Settings: which networks serve, test ads, how long a loaded interstitial lasts and the
        /// least time between two full-screen ads (seconds).
        /// </summary>
        public bool useMax = true;
        public bool useAmazon = false;
        public bool isTestAd = false;
        public float expirationTime = 3600f;
        public float interstitialInterval = 30f;

        /// <summary>
        /// True from a full-screen ad's display until its result is handed back.
        /// </summary>
        public bool isAdDisplayed { get; private set; }

        /// <summary>
        /// Set once Init has created the object; it stays false while consent forbids ads, so a
        /// later Init can still start them.
        /// </summary>
        static bool _init = false;
        static bool _canUI = false;

        /// <summary>
        /// Each ad kind keeps a pending callback, its result and a done flag; a non-null callback
        /// means a show is under way and blocks a second one.
        /// </summary>
        static Action<Code> _callback_RV = null;
        static Code _callbackResult_RV = Code.NONE;
        static bool _isCallbackDone_RV = false;

        static Action<bool> _callback_IS = null;
        static bool _callbackResult_IS = false;
        static bool _isCallbackDone_IS = false;

        /// <summary>
        /// MinValue makes the interval look long over before any ad is displayed, so the first
        /// IsIntervalOver check passes.
        /// </summary>
        static DateTime _prvTime = DateTime.MinValue;
        static int _adCounter = 0;

        static bool _notFirstInterstitial = false;

        public static bool Enable { get; private set; }

        public static bool EnablePauseAd { get; set; } = false;

        public static int CurrentAdCounter => _adCounter;

        public static DateTime PrevTime => _prvTime;

        /// <summary>
        /// Starts the ads once, and only when the user's consent allows requesting ads.
        /// </summary>
        public static void Init(Action doneCallback = null)
        {
            if (_init == false && UMPHelper.CanRequestAds)
            {
                _init = true;
                // AddComponent runs Awake at once, which sets singleton, so _Init below can
                // already use it.
                new GameObject(nameof(AdManager)).AddComponent<AdManager>();
                _Init();
            }
            // The done callback runs whether or not ads started, including on repeat calls.
            doneCallback?.Invoke();
        }

        private static void _Init()
        {
            singleton._adapter = new Adapter.ApplovinAdapter();
            singleton._adapter.Init();
            // Enable turns true only after the adapter's Init returns, so static calls pass their
            // Enable checks only once an adapter is set.
            Enable = true;
        }

        void Awake()
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }


        private void OnApplicationPause(bool pauseStatus)
        {
            _adapter.OnApplicationPause(pauseStatus);
            // The adapter is told about every pause and resume; on resume, an app-open ad is
            // offered only when EnablePauseAd has been switched on.
            if (pauseStatus == false && EnablePauseAd)
            {
                AppOpenAdManager.Instance.ShowAdIfAvailable();
            }
        }

        /// <summary>
        /// Hands the adapter's results to the callers on the main thread.
        /// </summary>
        private void Update()
        {
            if (_isCallbackDone_RV)
            {
                // The flag is cleared and the stored callback detached before it runs, so the
                // callback itself may start a new rewarded video without being rejected as already
                // under way.
                _isCallbackDone_RV = false;
                isAdDisplayed = false;
                var callback = _callback_RV;
                _callback_RV = null;
                callback?.Invoke(_callbackResult_RV);
            }

            if (_isCallbackDone_IS)
            {
                _isCallbackDone_IS = false;
                isAdDisplayed = false;
                // Only a displayed interstitial (result true) ends the first-interstitial state; a
                // failed one leaves IsFirstInterstitial true.
                if (_callbackResult_IS)
                {
                    SetToNotFirstInterstitial();
                }
                var callback = _callback_IS;
                _callback_IS = null;
                callback?.Invoke(_callbackResult_IS);
            }
        }

        public static bool IsRewardedAdReady()
        {
            return Enable && singleton._adapter.IsRewardedVideoReady();
        }

        /// <summary>
        /// Calls back once with the result; at once with FAIL when ads aren't running or a rewarded video is already
        /// under way.
        /// </summary>
        public static void ShowRewardedVideo(Action<Code> callback, string placement = "", bool waitUntilLoaded = true, float timeOut = 5)
        {
            if (Enable == false || _callback_RV != null)
            {
                callback?.Invoke(Code.FAIL);
                return;
            }
            // A null callback is swapped for an empty one, so the non-null field still marks the
            // video as under way until Update clears it.
            _callback_RV = callback ?? (_ => { });
            singleton._adapter.ShowRewardedVideo(InvokeCallback_ShowRewardedVideo, placement, waitUntilLoaded, timeOut);
        }


        static void InvokeCallback_ShowRewardedVideo(Code code)
        {
            // The adapter's result is only stored here; the caller's callback runs on the next
            // Update.
            _callbackResult_RV = code;
            _isCallbackDone_RV = true;
        }

        /// <summary>
        /// Called by the adapter whenever a full-screen ad is displayed.
        /// </summary>
        public static void SetAdDisplayed()
        {
            // _prvTime feeds IsIntervalOver, and the counter is exposed through CurrentAdCounter.
            _prvTime = DateTime.Now;
            _adCounter++;
            singleton.isAdDisplayed = true;
        }

        public static bool IsFirstInterstitial => !_notFirstInterstitial;

        public static bool IsIntervalOver
        {
            get
            {
                // Example: with interstitialInterval 30, an ad displayed 20 seconds ago gives
                // false and one displayed 31 seconds ago gives true; with Enable false the result
                // is false whatever the time.
                return Enable && (DateTime.Now - _prvTime).TotalSeconds >= singleton.interstitialInterval;
            }
        }

        static void SetToNotFirstInterstitial()
        {
            _notFirstInterstitial = true;
        }

        public static bool IsInterstitialReady()
        {
            return Enable && singleton._adapter.IsInterstitialReady();
        }

        public static void LoadInterstitial()
        {
            if (Enable)
            {
                singleton._adapter.LoadInterstitial();
            }
        }

        /// <summary>
        /// Calls back once: true when the interstitial was displayed; at once false when ads aren't running or an
        /// interstitial is already under way.
        /// </summary>
        public static void ShowInterstitial(Action<bool> callback, string interstitialPlacement = "", bool waitUntilLoaded = true, float timeOut = 5)
        {
            if (Enable == false || _callback_IS != null)
            {
                callback?.Invoke(false);
                return;
            }
            // The same empty-callback swap as for rewarded videos keeps the interstitial marked as
            // under way.
            _callback_IS = callback ?? (_ => { });
            singleton._adapter.ShowInterstitial(InvokeCallback_Interstitial, interstitialPlacement, waitUntilLoaded, timeOut);
        }

        public static void CancelInterstitial()
        {
            if (Enable)
            {
                singleton._adapter.CancelInterstitial();
            }
        }

        public static void HideInterstitial()
        {
            if (Enable)
            {
                singleton._adapter.HideInterstitial();
            }
        }

        void Cancel_Interstitial()
        {
            CancelInterstitial();
        }

        /// <summary>
        /// Shows an interstitial only when the interval since the last full-screen ad is over; calls back either way.
        /// </summary>
        public static void ShowInterstitialByCondition(Action callback = null, string placement = "")
        {
            if (Enable && IsIntervalOver)
            {
                // The bool result is dropped, so the callback runs the same way whether the ad
                // showed or not; if an interstitial is already pending, ShowInterstitial reports
                // false at once and the callback still runs.
                ShowInterstitial(_ => callback?.Invoke(), placement);
                return;
            }
            callback?.Invoke();
        }

        public static bool CheckInterstitial(int stage)
        {
            // True only when ads run, the interval is over and the adapter holds a loaded
            // interstitial.
            return Enable && IsIntervalOver && IsInterstitialReady();
        }

        static void InvokeCallback_Interstitial(bool result)
        {
            _callbackResult_IS = result;
            _isCallbackDone_IS = true;
        }


        /// <summary>
        /// Mirrors the last ShowBanner or HideBanner call made while ads were running, not the
        /// adapter's actual state; LoadBanner leaves it unchanged.
        /// </summary>
        public static bool IsVisibleBanner { get; private set; } = false;

        public static void LoadBanner(BannerPosiiton position)
        {
            if (Enable)
            {
                singleton._adapter.LoadBanner(position);
            }
        }

        public static void HideBanner()
        {
            if (Enable)
            {
                singleton._adapter.HideBanner();
                IsVisibleBanner = false;
            }
        }

        public static void ShowBanner()
        {
            if (Enable)
            {
                singleton._adapter.ShowBanner();
                IsVisibleBanner = true;
            }
        }

        public static bool IsMRECReady()
        {
            return Enable && singleton._adapter.IsMRECReady();
        }

        public static void ShowMREC()
        {
            if (Enable)
            {
                singleton._adapter.ShowMREC();
            }
        }

        public static void HideMREC()
        {
            if (Enable)
            {
                singleton._adapter.HideMREC();
            }
        }

        public enum BannerPosiiton { TOP, BOTTOM }
    }
}
