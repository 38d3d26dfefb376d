/*
 * Builds the Firebase Analytics events for ad reporting. One is an ad impression event carrying
 * revenue. The others are per-step events named after the ad type, with action and placement, plus
 * either an is_first flag or the error's source and code. Parameter keys come from
 * EFirebaseParamKey member names, so renaming a member changes the key sent.
 */
using Firebase.Analytics;
using Lanlezo.Core.AnalyticsV2;
using Parameter = Firebase.Analytics.Parameter;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public static class FirebaseHelper
    {
        public static void RevenuePaid(RevenuePaidInfo info)
        {
            // Revenue is always labelled USD, and ad_platform is the fixed
            // AnalyticsSender.ADS_SDK_NAME, while the network goes in ad_source.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAdImpression,
                new Parameter("ad_platform", AnalyticsSender.ADS_SDK_NAME),
                new Parameter("ad_source", info.NetworkName),
                new Parameter("ad_unit_name", info.AdUnitId),
                new Parameter(EFirebaseParamKey.placement.ToString(), info.Placement),
                new Parameter(FirebaseAnalytics.ParameterValue, info.Revenue),
                new Parameter(FirebaseAnalytics.ParameterCurrency, "USD"));
        }
        
        /// <summary>
        /// The event is named after the ad type (ad_banner, ...), with the step as its action.
        /// </summary>
        public static void SendEvent(EFirebaseEvent eventName, EFirebaseAction action, string placement,
            bool isFirst)
        {
            // The flag is sent as a long, 1 or 0, and a null placement is sent as an empty string.
            FirebaseAnalytics.LogEvent(eventName.ToString(),
                new Parameter(EFirebaseParamKey.action.ToString(), action.ToString()),
                new Parameter(EFirebaseParamKey.placement.ToString(), placement ?? ""),
                new Parameter(EFirebaseParamKey.is_first.ToString(), isFirst ? 1L : 0L));
        }

        public static void SendFailEvent(EFirebaseEvent eventName, EFirebaseAction action, string placement,
            ErrorInfo errorInfo)
        {
            // fail_platform is the name of the ErrorFromType member and fail_code the error code
            // widened to long.
            FirebaseAnalytics.LogEvent(eventName.ToString(),
                new Parameter(EFirebaseParamKey.action.ToString(), action.ToString()),
                new Parameter(EFirebaseParamKey.placement.ToString(), placement ?? ""),
                new Parameter(EFirebaseParamKey.fail_platform.ToString(), errorInfo.ErrorFromType.ToString()),
                new Parameter(EFirebaseParamKey.fail_code.ToString(), (long)errorInfo.ErrorCode));
        }
    }
}
