using Lanlezo.BuildTools;

namespace Lanlezo.Ads
{
    /// <summary>
    /// The ad-unit ids of each ad type for the app's A/B groups, from the build settings.
    /// </summary>
    public class AdSetting
    {
        public struct AdUnitIds
        {
            public string abTrue;
        }

        public AdUnitIds aosAdmobInterstitialAdIds => new AdUnitIds { abTrue = BuildSetting.INTERSTITIAL_AD_ID };
        public AdUnitIds aosAdmobRewardedAdIds => new AdUnitIds { abTrue = BuildSetting.REWARDED_AD_ID };
        public AdUnitIds aosAdmobBannerAdIds => new AdUnitIds { abTrue = BuildSetting.BANNER_AD_ID };
        public AdUnitIds aosAdmobMrecAdIds => new AdUnitIds { abTrue = BuildSetting.MREC_AD_ID };
    }
}
