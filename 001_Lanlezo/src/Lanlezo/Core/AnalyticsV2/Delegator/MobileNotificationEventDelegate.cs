using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// No backend has a notification handler yet, so no hook adds one.
	/// </summary>
	public class MobileNotificationEventDelegate : EventDelegator<IMobileNotificationEventHandler>
	{
		/// <summary>
		/// Tells each handler that the app was opened, at analytics start.
		/// </summary>
		public void DispatchEvent()
		{
			foreach (var item in _handlerList) {
				item.Send("open", "app_start");
			}
		}
	}
}
