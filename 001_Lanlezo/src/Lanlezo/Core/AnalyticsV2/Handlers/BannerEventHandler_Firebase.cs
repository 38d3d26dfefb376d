using Firebase.Analytics;
using Lanlezo.EtceteraSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Sends each banner lifecycle step to Firebase through FirebaseHelper. Success-path events
    /// carry the IsFirst flag. Failure events carry the ErrorInfo instead, without the flag.
    /// </summary>
    public class BannerEventHandler_Firebase : IAdsEventHandler
    {
        private bool IsFirst { get; set; }

        public void Click(string adUnitId)
        {
            // Click receives an ad unit id rather than a placement, so the event is tagged with
            // the banner prefix and the id itself is not sent.
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.CLICK, AdPlatformHelper.PrefixBanner, IsFirst);
        }

        public void Complete(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.COMPLETE, placement, IsFirst);
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.NOT_COMPLETED, placement, errorInfo);
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.NOT_LOADED, placement, errorInfo);
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.NOT_SHOWED, placement, errorInfo);
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.NOT_STARTED, placement, errorInfo);
        }

        public void Load(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.LOAD, placement, IsFirst);
        }

        public void Loaded(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.LOADED, placement, IsFirst);
        }

        public void Prompt(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.PROMPT, placement, IsFirst);
        }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
            // Only the revenue info is forwarded; adUnitId is not passed on.
            FirebaseHelper.RevenuePaid(info);
        }

        public void Show(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.SHOW, placement, IsFirst);
        }

        public void Start(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.BANNER, EFirebaseAction.START, placement, IsFirst);
        }
    }
}
