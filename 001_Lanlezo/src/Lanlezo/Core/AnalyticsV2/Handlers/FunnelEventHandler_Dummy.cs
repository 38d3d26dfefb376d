/*
 * Discards funnel events; SendFunnelEvent sends nothing.
 */
namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class FunnelEventHandler_Dummy : IFunnelEventHandler
    {
        public void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog)
        {

        }
    }
}
