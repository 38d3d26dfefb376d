using UnityEngine;
using System;

namespace Lanlezo.Ads
{
    public class AdManager : MonoBehaviour
    {
        /// <summary>
        /// Result codes passed to rewarded video callbacks. NONE is the value the stored rewarded
        /// result starts with.
        /// </summary>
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

        static bool _init = false;
        static bool _canUI = false;

        /// <summary>
        /// Rewarded video callback state: the callback, its pending result, and whether it has been
        /// delivered. It is static, so it belongs to the type rather than to any AdManager
        /// instance.
        /// </summary>
        static Action<Code> _callback_RV = null;
        static Code _callbackResult_RV = Code.NONE;
        static bool _isCallbackDone_RV = false;

        /// <summary>
        /// Interstitial callbacks report only a bool, where rewarded video callbacks report a Code.
        /// </summary>
        static Action<bool> _callback_IS = null;
        static bool _callbackResult_IS = false;
        static bool _isCallbackDone_IS = false;

        /// <summary>
        /// Starts at DateTime.MinValue, which is earlier than any real time. The counter starts at
        /// 0. PrevTime and CurrentAdCounter expose both read-only.
        /// </summary>
        static DateTime _prvTime = DateTime.MinValue;
        static int _adCounter = 0;

        /// <summary>
        /// Stored negated so that the default false means the first interstitial is still pending.
        /// IsFirstInterstitial inverts it back.
        /// </summary>
        static bool _notFirstInterstitial = false;

        /// <summary>
        /// Only AdManager can change this flag. Callers can only read it.
        /// </summary>
        public static bool Enable { get; private set; }

        public static bool EnablePauseAd { get; set; } = false;

        public static int CurrentAdCounter => _adCounter;

        public static DateTime PrevTime => _prvTime;

        public static void Init(Action doneCallback = null)
        {
        }

        private static void _Init()
        {
        }

        void Awake()
        {
        }


        private void OnApplicationPause(bool pauseStatus)
        {
        }

        private void Update()
        {
        }

        public static bool IsRewardedAdReady()
        {
            return false;
        }

        public static void ShowRewardedVideo(Action<Code> callback, string placement = "", bool waitUntilLoaded = true, float timeOut = 5)
        {
        }


        static void InvokeCallback_ShowRewardedVideo(Code code)
        {
        }

        public static bool IsFirstInterstitial => !_notFirstInterstitial;

        public static bool IsIntervalOver
        {
            get
            {
                bool result = false;

                return result;
            }
        }

        static void SetToNotFirstInterstitial()
        {
        }

        public static bool IsInterstitialReady()
        {
            return false;
        }

        public static void LoadInterstitial()
        {
        }

        public static void ShowInterstitial(Action<bool> callback, string interstitialPlacement = "", bool waitUntilLoaded = true, float timeOut = 5)
        {
        }

        public static void CancelInterstitial()
        {
        }

        public static void HideInterstitial()
        {
        }

        void Cancel_Interstitial()
        {
        }

        public static void ShowInterstitialByCondition(Action callback = null, string placement = "")
        {
        }

        public static bool CheckInterstitial(int stage)
        {
            return false;
        }

        static void InvokeCallback_Interstitial(bool result)
        {
        }


        public static bool IsVisibleBanner { get; private set; } = false;

        public static void LoadBanner(BannerPosiiton position)
        {
        }

        public static void HideBanner()
        {
        }

        public static void ShowBanner()
        {
        }

        public static bool IsMRECReady()
        {
            return false;
        }

        public static void ShowMREC()
        {
        }

        public static void HideMREC()
        {
        }

        /// <summary>
        /// Positions accepted by LoadBanner.
        /// </summary>
        public enum BannerPosiiton { TOP, BOTTOM }
    }
}
