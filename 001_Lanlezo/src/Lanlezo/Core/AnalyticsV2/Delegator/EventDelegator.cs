using System.Collections.Generic;
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// Holds the handlers of one event kind. Init asks each backend's hook in turn; a kind adds the
	/// handler it has for a backend by overriding that hook, and the hooks it leaves alone add nothing.
	/// </summary>
	public abstract class EventDelegator<T> : IEventDelegator where T : IEventHandler
	{
		protected readonly List<T> _handlerList = new List<T>();

		public void Init()
		{
			_handlerList.Clear();
			TryAddDummyHandler();
			TryAddGameAnalyticsHandler();
			TryAddFirebaseHandler();
			TryAddAdjust();
			TryAddByteBrew();
		}

		public void Release()
		{
			_handlerList.Clear();
		}

		protected virtual void TryAddDummyHandler()
		{
		}

		protected virtual void TryAddGameAnalyticsHandler()
		{
		}

		protected virtual void TryAddFirebaseHandler()
		{
		}

		protected virtual void TryAddAdjust()
		{
		}

		protected virtual void TryAddByteBrew()
		{
		}
	}
}
