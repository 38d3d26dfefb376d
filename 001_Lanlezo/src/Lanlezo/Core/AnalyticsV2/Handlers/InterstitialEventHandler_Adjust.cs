/*
 * Keeps a running count of paid interstitial impressions in PlayerPrefs, so it carries over
 * between sessions. On each impression it asks AdjustEventSettings for an event token matching the
 * new count. Example: the fifth impression raises the stored count from 4 to 5 and looks up the
 * token for 5.
 */
namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Every lifecycle callback but RevenuePaid is empty. Each paid impression is counted, and the
    /// count is sent to Adjust when AdjustEventSettings holds a token for it.
    /// </summary>
    public class InterstitialEventHandler_Adjust : IAdsEventHandler
    {
        public void Click(string adUnitId) { }
        public void Complete(string placement) { }
        public void FailedToComplete(string placement, ErrorInfo errorInfo) { }
        public void FailedToLoad(string placement, ErrorInfo errorInfo) { }
        public void FailedToShow(string placement, ErrorInfo errorInfo) { }
        public void FailedToStart(string placement, ErrorInfo errorInfo) { }
        public void Load(string placement) { }
        public void Loaded(string placement) { }
        public void Prompt(string placement) { }

        private const string KEY_IMPRESSION_COUNT = "adjust_inter_impression_count";

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
            // The count rises and is stored before the lookup, even when no token exists; adUnitId
            // and info are not read.
            int count = UnityEngine.PlayerPrefs.GetInt(KEY_IMPRESSION_COUNT, 0) + 1;
            UnityEngine.PlayerPrefs.SetInt(KEY_IMPRESSION_COUNT, count);
            TrySendImpressionEvent(AdjustEventSettings.ESpecificValueStyle.AdImpression_Interstitial, count);
        }

        public void Show(string placement) { }
        public void Start(string placement) { }

        private void TrySendImpressionEvent(
            AdjustEventSettings.ESpecificValueStyle valueStyle,
            int value)
        {
            // Without an AdjustEventSettings instance nothing is sent, but the count is still
            // kept.
            if (AdjustEventSettings.Instance != null
                && AdjustEventSettings.Instance.TryGetSpecificEventToken(valueStyle, AdjustEventSettings.ESpecificActionStyle.Allways, value, out string token))
            {
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(token));
            }
        }
    }
}
