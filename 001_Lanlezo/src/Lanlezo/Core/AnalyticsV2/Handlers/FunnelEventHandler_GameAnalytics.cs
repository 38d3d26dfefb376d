using GameAnalyticsSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class FunnelEventHandler_GameAnalytics : IFunnelEventHandler
    {
        public void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog)
        {
            // Only progression start, complete and fail reach GameAnalytics. Every other category
            // or action sends nothing and raises no error.
            switch (category)
            {
                case EFunnelCategory.PROGRESSION:
                    switch (action)
                    {
                        case EFunnelAction.START:
                            // eventLog is the single progression name, with no score or further
                            // levels.
                            GameAnalytics.NewProgressionEvent(
                                GAProgressionStatus.Start, eventLog);
                            break;
                        case EFunnelAction.COMPLETE:
                            GameAnalytics.NewProgressionEvent(
                                GAProgressionStatus.Complete, eventLog);
                            break;
                        case EFunnelAction.FAIL:
                            GameAnalytics.NewProgressionEvent(
                                GAProgressionStatus.Fail, eventLog);
                            break;
                    }
                    break;
                case EFunnelCategory.RESOURCE:
                    switch (action)
                    {
                        case EFunnelAction.EARN:
                            break;
                        case EFunnelAction.SPEND:
                            break;
                    }
                    break;
                case EFunnelCategory.TRANSACTION:
                    break;
                default:
                    break;
            }
        }
    }
}
