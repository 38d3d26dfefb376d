/*
 * Ad event delegator for rewarded ads; its GameAnalytics and Firebase hooks each add that
 * backend's rewarded handler to the list.
 */
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	public class RewardedEventDelegator : AdsEventDelegator
	{
		protected override void TryAddGameAnalyticsHandler()
		{
			_handlerList.Add(new RewardedEventHandler_GameAnalytics());
		}

		protected override void TryAddFirebaseHandler()
		{
			_handlerList.Add(new RewardedEventHandler_Firebase());
		}
	}
}
