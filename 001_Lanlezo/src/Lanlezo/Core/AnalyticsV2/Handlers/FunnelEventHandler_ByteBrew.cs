/*
 * Forwards funnel events to ByteBrew; the category is cast by number to FunnelEventMethod, so both
 * enums' values must line up.
 */
using ByteBrewSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class FunnelEventHandler_ByteBrew : IFunnelEventHandler
    {
        public void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog)
        {
            ByteBrew.NewFunnelEvent(
                (FunnelEventMethod)((int)category),
                action.ToString(),
                eventLog,
                null);
        }
    }
}
