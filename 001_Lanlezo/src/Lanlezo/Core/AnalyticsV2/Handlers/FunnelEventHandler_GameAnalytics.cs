/*
 * Turns tutorial and normal funnel steps into GameAnalytics progression events named by eventLog.
 */
using GameAnalyticsSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class FunnelEventHandler_GameAnalytics : IFunnelEventHandler
    {
        public void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog)
        {
            // Only starts and ends reach GameAnalytics, as progression start and complete. Open
            // sends nothing and raises no error.
            switch (category)
            {
                // Both categories take the same path, so GameAnalytics gets no sign of which one
                // an event came from.
                case EFunnelCategory.Tutorial:
                case EFunnelCategory.Normal:
                    switch (action)
                    {
                        case EFunnelAction.Start:
                            // The progression is identified only by eventLog; no category or
                            // action name is sent.
                            GameAnalytics.NewProgressionEvent(
                                GAProgressionStatus.Start, eventLog);
                            break;
                        case EFunnelAction.End:
                            GameAnalytics.NewProgressionEvent(
                                GAProgressionStatus.Complete, eventLog);
                            break;
                    }
                    break;
                // Categories other than these two send nothing.
                default:
                    break;
            }
        }
    }
}
