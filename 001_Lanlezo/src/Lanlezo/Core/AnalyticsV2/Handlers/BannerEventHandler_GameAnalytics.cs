/*
 * Sends a narrow set of banner ad events to GameAnalytics as resource events. Clicks and loads are
 * sent only for ad unit ids held in _adIdSet, with an amount of 0. Failures to load, show or start
 * are sent for any placement, with the GAAdError from GameAnalyticHelper as the amount. A
 * placement that is a known ad id is reported under AdPlatformHelper.PrefixBanner, and all other
 * callbacks are empty.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using Lanlezo.EtceteraSDK;
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class BannerEventHandler_GameAnalytics : IAdsEventHandler
    {
        /// <summary>
        /// The only membership test in this handler: Click and Loaded send nothing for ids outside
        /// it, and the failure handlers use it to swap an id for the banner prefix.
        /// </summary>
        private HashSet<string> _adIdSet = new HashSet<string>();

        public void Click(string adUnitId)
        {
            if (!this._adIdSet.Contains(adUnitId))
                return;

            GameAnalytics.NewResourceEvent(
                GAResourceFlowType.Undefined,
                "Ad_Click_Mediation",
                0,
                AdPlatformHelper.PrefixBanner,
                "RERUN");
        }

        public void Complete(string placement) { }

        public void FailedToComplete(string placement, ErrorInfo errorInfo) { }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            // Example: a placement found in the set is sent as AdPlatformHelper.PrefixBanner; any
            // other placement goes out as given.
            if (this._adIdSet.Contains(placement))
                placement = AdPlatformHelper.PrefixBanner;

            GameAnalytics.NewResourceEvent(
                GAResourceFlowType.Undefined,
                "Ad_Failed",
                (int)GameAnalyticHelper.GetAdError(errorInfo),
                placement,
                "RERUN");
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
            if (this._adIdSet.Contains(placement))
                placement = AdPlatformHelper.PrefixBanner;

            // Unlike the load and start failures, which send "RERUN" as the last field, this one
            // sends AdPlatformHelper.CurrentNetwork.
            GameAnalytics.NewResourceEvent(
                GAResourceFlowType.Undefined,
                "Ad_Failed",
                (int)GameAnalyticHelper.GetAdError(errorInfo),
                placement,
                AdPlatformHelper.CurrentNetwork);
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            if (this._adIdSet.Contains(placement))
                placement = AdPlatformHelper.PrefixBanner;

            GameAnalytics.NewResourceEvent(
                GAResourceFlowType.Undefined,
                "Ad_Failed",
                (int)GameAnalyticHelper.GetAdError(errorInfo),
                placement,
                "RERUN");
        }

        public void Load(string placement) { }

        public void Loaded(string placement)
        {
            if (!this._adIdSet.Contains(placement))
                return;

            GameAnalytics.NewResourceEvent(
                GAResourceFlowType.Undefined,
                GameAnalyticsEventData.EventName.AdQualityLoaded.GetPropertyValue(),
                0,
                AdPlatformHelper.PrefixBanner,
                AdPlatformHelper.CurrentNetwork);
        }

        public void Prompt(string placement) { }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info) { }

        public void Show(string placement) { }

        public void Start(string placement) { }
    }
}
