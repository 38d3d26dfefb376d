using System;
using System.Collections;
using Lanlezo.Ads;
using Lanlezo.Util;
using UnityEngine;

namespace Lanlezo.LaunchOps.Ads
{
	public static class AdsHelper
	{
		/// <summary>
		/// The Banner properties have private setters, so only this class can change load,
		/// visibility or position state.
		/// </summary>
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
			}

			public static void Show()
            {
            }

			public static void Hide()
            {
            }
		}

		public static class Interstitial
		{
			/// <summary>
			/// Interstitial and RewardedVideo use different key strings, so their skip flags are
			/// kept apart.
			/// </summary>
			private const string KEY_IS_SKIPPED_CHEAT = "ah_is_sk";
			private const string KEY_FIRST_WATCHING = "ah_is_fw";
			/// <summary>
			/// A single static slot holds the pending callback, and another holds the time-out
			/// coroutine.
			/// </summary>
			private static Action _doneCallback;
			private static Coroutine _coTimeOut;
			private static LogClassPrinter _logPrinter;
			private static bool _isShowing;

			/// <summary>
			/// Paused and HasNoAds have public setters, so any caller can change them.
			/// </summary>
			public static bool Paused { get; set; }
			public static bool IsOnSkippedCheat
			{
				get
				{
					return false;
				}
				set
				{
				}
			}

			public static bool HasNoAds { get; set; }
			public static bool IsAdReady
			{
				get
				{
					return false;
				}
			}

			private static bool IsFirstWatching
			{
				get
				{
					return false;
				}
				set
				{
				}
			}

			/// <summary>
			/// Public entry points take enum placements; the private worker takes a placement
			/// string.
			/// </summary>
			public static void Show(EInterstitialPlacement placement, Action doneCallback)
			{
			}

			public static void ShowWithProb(EInterstitialPlacement placement, string probKey, Action doneCallback)
			{
			}

			private static void _ShowInterstitial(string placement, Action doneCallback)
			{
			}

			private static IEnumerator Co_TimeOut()
			{
				return default(IEnumerator);
			}

			private static void ProcFirstWatching()
            {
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
					return false;
				}
				set
				{
				}
			}

			public static bool IsAdReady
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// The done callback receives a bool, unlike the interstitial's plain Action.
			/// </summary>
			public static void Show(ERewardedPlacement placement, Action<bool> doneCallback)
            {
            }

			/// <summary>
			/// Takes an extra info string alongside the placement.
			/// </summary>
			public static void ShowWithExt(ERewardedPlacement placement, string extInfo, Action<bool> doneCallback)
            {
            }

			private static void _ShowRewardedVideo(string placement, Action<bool> doneCallback)
            {
            }
		}
	}
}
