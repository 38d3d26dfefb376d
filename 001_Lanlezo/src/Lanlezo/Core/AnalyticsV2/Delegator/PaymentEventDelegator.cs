using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// No backend has a payment handler yet, so no hook adds one.
	/// </summary>
	public class PaymentEventDelegator : EventDelegator<IPaymentEventHandler>
	{
		public void Send(string productName, string currency, int amount, string itemType, string itemId, string cartType)
		{
			foreach (var item in _handlerList) {
				item.Send(productName, currency, amount, itemType, itemId, cartType);
			}
		}
	}
}
