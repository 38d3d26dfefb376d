using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// No backend has a resource handler yet, so no hook adds one.
	/// </summary>
	public class ResourceEventDelegator : EventDelegator<IResourceEventHandler>
	{
		public void Source(string currency, int amount, string placement, string itemId)
		{
			foreach (var item in _handlerList) {
				item.Source(currency, amount, placement, itemId);
			}
		}

		public void Sink(string currency, int amount, string placement, string itemId)
		{
			foreach (var item in _handlerList) {
				item.Sink(currency, amount, placement, itemId);
			}
		}
	}
}
