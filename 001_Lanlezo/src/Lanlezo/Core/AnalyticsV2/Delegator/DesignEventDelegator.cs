/*
 * Sends design events to every handler that Init added: each SendEvent overload passes the same
 * arguments to each handler in _handlerList, in list order. Of the base class's backend hooks it
 * overrides only GameAnalytics and ByteBrew. After Init the list therefore holds those two
 * handlers in that order, and the other backends receive nothing.
 */
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	public class DesignEventDelegator : EventDelegator<IDesignEventHandler>
	{
		/// <summary>
		/// Before Init, or after Release, the list is empty and the event goes nowhere.
		/// </summary>
		public void SendEvent(string eventName) { foreach (var item in _handlerList) item.SendEvent(eventName); }
		public void SendEvent(string eventName, float eventValue) { foreach (var item in _handlerList) item.SendEvent(eventName, eventValue); }
		public void SendEvent(string category, string eventName) { foreach (var item in _handlerList) item.SendEvent(category, eventName); }
		public void SendEvent(string category, string eventName, float eventValue) { foreach (var item in _handlerList) item.SendEvent(category, eventName, eventValue); }
		public void SendEvent(string mainCategory, string subCategory, string eventName) { foreach (var item in _handlerList) item.SendEvent(mainCategory, subCategory, eventName); }
		public void SendEvent(string mainCategory, string subCategory, string eventName, float eventValue) { foreach (var item in _handlerList) item.SendEvent(mainCategory, subCategory, eventName, eventValue); }
		public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName) { foreach (var item in _handlerList) item.SendEvent(mainCategory, subCategory1, subCategory2, eventName); }
		public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue) { foreach (var item in _handlerList) item.SendEvent(mainCategory, subCategory1, subCategory2, eventName, eventValue); }

		/// <summary>
		/// Init calls this hook second, after the empty dummy hook, so this handler comes first in
		/// the list.
		/// </summary>
		protected override void TryAddGameAnalyticsHandler()
		{
			_handlerList.Add(new DesignEventHandler_GameAnalytics());
		}

		protected override void TryAddByteBrew()
		{
			_handlerList.Add(new DesignEventHandler_ByteBrew());
		}
	}
}
