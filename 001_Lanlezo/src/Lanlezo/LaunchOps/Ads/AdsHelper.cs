/*
 * Wraps AdManager in static banner, interstitial and rewarded-video helpers that turn each ad into
 * one callback. Banner calls pass the position through and copy AdManager's enable and visibility
 * flags into properties. An interstitial is gated by pause, no-ads, a PlayerPrefs skip cheat and
 * the manager's enable flag. A real-time time-out then races the ad's own completion so that the
 * done callback runs once. A rewarded video reports whether the reward was granted, and the skip
 * cheat reports true at once.
 */
using System;
using System.Collections;
using Lanlezo.Ads;
using Lanlezo.LaunchOps.Util;
using Lanlezo.Util;
using UnityEngine;

namespace Lanlezo.LaunchOps.Ads
{
	public static class AdsHelper
	{
		public static class Banner
		{
			private static bool _isLoaded;
			private static bool _isVisibled;
			private static EBannerPosition _bannerPosition;

			public static bool IsLoaded { get; private set; }
			public static bool IsVisibled { get; private set; }
			public static EBannerPosition BannerPositionEnum { get; private set; }

			public static void Load(EBannerPosition bannerPosition)
			{
				BannerPositionEnum = bannerPosition;
				// Only Top maps to the manager's top slot; any other EBannerPosition value loads
				// at the bottom.
				AdManager.LoadBanner(bannerPosition == EBannerPosition.Top ? AdManager.BannerPosiiton.TOP : AdManager.BannerPosiiton.BOTTOM);
				// Reads AdManager.Enable right after the request rather than a load result.
				IsLoaded = AdManager.Enable;
			}

			public static void Show()
            {
				AdManager.ShowBanner();
				// Visibility is read back from AdManager after the call instead of being assumed.
				IsVisibled = AdManager.IsVisibleBanner;
            }

			public static void Hide()
            {
				AdManager.HideBanner();
				IsVisibled = AdManager.IsVisibleBanner;
            }
		}

		public static class Interstitial
		{
			private const string KEY_IS_SKIPPED_CHEAT = "ah_is_sk";
			private const string KEY_FIRST_WATCHING = "ah_is_fw";
			private static Action _doneCallback;
			private static Coroutine _coTimeOut;
			private static LogClassPrinter _logPrinter;
			private static bool _isShowing;
			/// <summary>
			/// Seconds of unscaled time before Co_TimeOut gives up on an ad that is not displayed.
			/// </summary>
			private const float TIME_OUT = 10f;

			public static bool Paused { get; set; }
			public static bool IsOnSkippedCheat
			{
				get
				{
					return PlayerPrefs.GetInt(KEY_IS_SKIPPED_CHEAT, 0) == 1;
				}
				set
				{
					PlayerPrefs.SetInt(KEY_IS_SKIPPED_CHEAT, value ? 1 : 0);
				}
			}

			public static bool HasNoAds { get; set; }
			public static bool IsAdReady
			{
				get
				{
					return AdManager.IsInterstitialReady();
				}
			}

			private static bool IsFirstWatching
			{
				get
				{
					// Defaults to 1, so a device that never stored the key counts as first
					// watching.
					return PlayerPrefs.GetInt(KEY_FIRST_WATCHING, 1) == 1;
				}
				set
				{
					PlayerPrefs.SetInt(KEY_FIRST_WATCHING, value ? 1 : 0);
				}
			}

			public static void Show(EInterstitialPlacement placement, Action doneCallback)
			{
				_ShowInterstitial(placement.ToString(), doneCallback);
			}

			/// <summary>
			/// Shows with the probability (0 to 1) that the remote config holds under probKey.
			/// </summary>
			public static void ShowWithProb(EInterstitialPlacement placement, string probKey, Action doneCallback)
			{
				if (UnityEngine.Random.Range(0f, 1f) < probKey.RemoteConfigToFloat())
				{
					Show(placement, doneCallback);
					return;
				}
				doneCallback?.Invoke();
			}

			/// <summary>
			/// Calls back once, when the interstitial is done, skipped, or its time-out passes first.
			/// </summary>
			private static void _ShowInterstitial(string placement, Action doneCallback)
			{
				// Any gate answers at once so callers never wait; a call made while another show
				// is pending is answered immediately and its callback is not queued.
				if (_isShowing || Paused || HasNoAds || IsOnSkippedCheat || AdManager.Enable == false)
				{
					doneCallback?.Invoke();
					return;
				}
				_isShowing = true;
				_doneCallback = doneCallback;
				// Started before the show request, so a show that never calls back still ends
				// through ProcFirstWatching.
				_coTimeOut = UpdateScheduler.StartCoroutine(AdManager.Inst.gameObject, Co_TimeOut());
				// ProcFirstWatching is the completion handler; whichever of it and the time-out
				// comes first ends the show, and the later one finds _isShowing false.
				AdManager.ShowInterstitialByCondition(ProcFirstWatching, placement);
			}

			/// <summary>
			/// Gives up on an interstitial that has neither been displayed nor answered within the time-out.
			/// </summary>
			private static IEnumerator Co_TimeOut()
			{
				// WaitForSecondsRealtime keeps counting while Time.timeScale is zero.
				yield return new WaitForSecondsRealtime(TIME_OUT);
				// An ad already on screen is left to finish and call back itself; only a pending,
				// undisplayed one is abandoned.
				if (_isShowing && AdManager.Inst.isAdDisplayed == false)
				{
					// Cleared first so ProcFirstWatching does not cancel the coroutine that is
					// running it.
					_coTimeOut = null;
					ProcFirstWatching();
				}
			}

			/// <summary>
			/// Ends the show: counts the first watching, then hands the result on.
			/// </summary>
			private static void ProcFirstWatching()
            {
				// Stops a second completion when both the time-out and AdManager call in.
				if (_isShowing == false)
				{
					return;
				}
				_isShowing = false;
				if (_coTimeOut != null)
				{
					UpdateScheduler.CancelCoroutine(_coTimeOut);
					_coTimeOut = null;
				}
				if (AdManager.IsFirstInterstitial == false)
				{
					IsFirstWatching = false;
				}
				// Detached before invoking, so a callback that starts a new show keeps the
				// callback it installs.
				var callback = _doneCallback;
				_doneCallback = null;
				callback?.Invoke();
            }
		}

		public static class RewardedVideo
		{
			private const string KEY_IS_SKIPPED_CHEAT = "ah_rv_sk";
			private static LogClassPrinter _logPrinter;

			public static bool IsOnSkippedCheat
			{
				get
				{
					return PlayerPrefs.GetInt(KEY_IS_SKIPPED_CHEAT, 0) == 1;
				}
				set
				{
					PlayerPrefs.SetInt(KEY_IS_SKIPPED_CHEAT, value ? 1 : 0);
				}
			}

			public static bool IsAdReady
			{
				get
				{
					return AdManager.IsRewardedAdReady();
				}
			}

			public static void Show(ERewardedPlacement placement, Action<bool> doneCallback)
            {
				_ShowRewardedVideo(placement.ToString(), doneCallback);
            }

			public static void ShowWithExt(ERewardedPlacement placement, string extInfo, Action<bool> doneCallback)
            {
				// For example, placement P with extInfo "lv3" is reported as "P_lv3".
				_ShowRewardedVideo($"{placement}_{extInfo}", doneCallback);
            }

			/// <summary>
			/// Calls back true only when the reward was received; the skip cheat counts as watched.
			/// </summary>
			private static void _ShowRewardedVideo(string placement, Action<bool> doneCallback)
            {
				if (IsOnSkippedCheat)
				{
					doneCallback?.Invoke(true);
					return;
				}
				// Every result code other than REWARED reports false.
				AdManager.ShowRewardedVideo(code => doneCallback?.Invoke(code == AdManager.Code.REWARED), placement);
            }
		}
	}
}
