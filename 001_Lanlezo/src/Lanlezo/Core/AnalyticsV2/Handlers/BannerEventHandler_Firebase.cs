/*
 * Reports each step of a banner ad's life to Firebase Analytics as an ad_banner event, with the
 * step named in the action parameter. Normal steps go through FirebaseHelper.SendEvent with the
 * placement and an is_first flag. The four failure steps go through SendFailEvent, which sends the
 * error's source and code in place of the flag. Paid revenue goes to FirebaseHelper.RevenuePaid as
 * an ad impression event, and no other state is kept.
 */
using Firebase.Analytics;
using Lanlezo.EtceteraSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class BannerEventHandler_Firebase : IAdsEventHandler
    {
        /// <summary>
        /// Private and never assigned in this class, so it stays false and every event that carries
        /// is_first sends 0.
        /// </summary>
        private bool IsFirst { get; set; }

        public void Click(string adUnitId)
        {
            // Clicks are logged with AdPlatformHelper.PrefixBanner as the placement; the adUnitId
            // argument is not sent.
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.click, AdPlatformHelper.PrefixBanner, IsFirst);
        }

        public void Complete(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.complete, placement, IsFirst);
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.fail_complete, placement, errorInfo);
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.fail_load, placement, errorInfo);
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.fail_show, placement, errorInfo);
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            FirebaseHelper.SendFailEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.fail_start, placement, errorInfo);
        }

        public void Load(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.load, placement, IsFirst);
        }

        public void Loaded(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.loaded, placement, IsFirst);
        }

        public void Prompt(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.prompt, placement, IsFirst);
        }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
            // adUnitId is not read here; the impression takes its unit id, network, placement and
            // revenue from info.
            FirebaseHelper.RevenuePaid(info);
        }

        public void Show(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.show, placement, IsFirst);
        }

        public void Start(string placement)
        {
            FirebaseHelper.SendEvent(
                EFirebaseEvent.ad_banner, EFirebaseAction.start, placement, IsFirst);
        }
    }
}
