/*
 * Provides a banner handler that accepts every IAdsEventHandler callback and does nothing with it;
 * all twelve members have empty bodies.
 */
namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// This handler can stand where a banner handler is expected and keep callers working without
    /// sending any event, since no method reads its arguments.
    /// </summary>
    public class BannerEventHanlder_Dummy : IAdsEventHandler
    {
        #region [IAdsEventHandler]

        public void Click(string adUnitId)
        {
        }

        public void Complete(string placement)
        {
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
        }

        public void Load(string placement)
        {
        }

        public void Loaded(string placement)
        {
        }

        public void Prompt(string placement)
        {
        }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
        }

        public void Show(string placement)
        {
        }

        public void Start(string placement)
        {
        }

        #endregion // IAdsEventHandler 구현 끝
    }
}
