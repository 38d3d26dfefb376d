using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// Knows whether a interstitial ad is loaded from the events it forwards: Loaded sets the
	/// placement, and Show or a failed load clears it.
	/// </summary>
	public class InterstitialEventDelegator : AdsEventDelegator
	{
		private string _loadedPlacement;

		public bool IsLoaded(out string placement)
		{
			placement = _loadedPlacement;
			return placement != null;
		}

		public override void Loaded(string placement)
		{
			_loadedPlacement = placement;
			base.Loaded(placement);
		}

		public override void FailedToLoad(string placement, ErrorInfo errorInfo)
		{
			_loadedPlacement = null;
			base.FailedToLoad(placement, errorInfo);
		}

		public override void Show(string placement)
		{
			_loadedPlacement = null;
			base.Show(placement);
		}

		protected override void TryAddAdjust()
		{
			_handlerList.Add(new InterstitialEventHandler_Adjust());
		}
	}
}
