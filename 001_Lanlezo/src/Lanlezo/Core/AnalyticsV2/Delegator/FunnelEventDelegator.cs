using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	public class FunnelEventDelegator : EventDelegator<IFunnelEventHandler>
	{
		public void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog)
		{
			foreach (var item in _handlerList) {
				item.SendFunnelEvent(category, action, eventLog);
			}
		}

		protected override void TryAddGameAnalyticsHandler()
		{
			_handlerList.Add(new FunnelEventHandler_GameAnalytics());
		}

		protected override void TryAddByteBrew()
		{
			_handlerList.Add(new FunnelEventHandler_ByteBrew());
		}
	}
}
