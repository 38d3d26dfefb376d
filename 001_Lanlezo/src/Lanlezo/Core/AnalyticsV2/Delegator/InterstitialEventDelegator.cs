/*
 * Ad event delegator for interstitials; its Adjust hook puts the Adjust interstitial handler in
 * the list.
 */
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	public class InterstitialEventDelegator : AdsEventDelegator
	{
		protected override void TryAddAdjust()
		{
			_handlerList.Add(new InterstitialEventHandler_Adjust());
		}
	}
}
