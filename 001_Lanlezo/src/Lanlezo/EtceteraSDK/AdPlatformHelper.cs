using Lanlezo.Core.AnalyticsV2;

namespace Lanlezo.EtceteraSDK
{
    /// <summary>
    /// Names the ad platform in analytics: the item type every banner reports under, and the
    /// mediation network in use.
    /// </summary>
    public static class AdPlatformHelper
    {
        public static string PrefixBanner => "Banner";
        public static string CurrentNetwork => AnalyticsSender.ADS_SDK_NAME;
    }
}
