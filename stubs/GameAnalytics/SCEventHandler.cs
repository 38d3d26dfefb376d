// Stand-in for the GameAnalytics SDK's ad event handler (GameAnalyticsSDK.Events.SCEventHandler): each rewarded ad
// event becomes a GameAnalytics ad event, kept and logged by the GameAnalytics stand-in.
namespace GameAnalyticsSDK.Events
{
    public static class SCEventHandler
    {
        public static void OnClickRewardedAd(string adUnitId) => GameAnalytics.Record("ad:RewardedVideo:Clicked:" + adUnitId);

        public static void OnStartRewardedAd(string placement) => GameAnalytics.Record("ad:RewardedVideo:Show:" + placement);

        public static void OnNoRewardedAd(string code, string network, string message)
            => GameAnalytics.Record($"ad:RewardedVideo:FailedShow:{network}:{code}:{message}");
    }
}
