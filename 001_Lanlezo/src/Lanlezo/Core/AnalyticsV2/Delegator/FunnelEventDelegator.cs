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

		/// <summary>
		/// The stage funnel (StageEventHandler_Funnel) is sent while the settings turn the automatic
		/// stage funnel on, as Normal funnel events.
		/// </summary>
		public bool IsSendable(EFunnelAction key) => AnalyticsSender.Settings.UseStageAutoFunnel;

		public void Marketing(string eventLog, EFunnelAction key) => SendFunnelEvent(EFunnelCategory.Normal, key, eventLog);

		public void Ending(string eventLog, EFunnelAction key) => SendFunnelEvent(EFunnelCategory.Normal, key, eventLog);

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
