namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Every lifecycle callback is empty, so interstitial events routed to this handler send
    /// nothing to Adjust.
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

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {

        }

        public void Show(string placement) { }
        public void Start(string placement) { }

        private void TrySendImpressionEvent(
            AdjustEventSettings.ESpecificValueStyle valueStyle,
            int value)
        {

        }
    }
}
