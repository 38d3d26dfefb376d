namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// Knows whether an app-open ad is loaded from the events it forwards, and which placement the
	/// app-open tracking runs for between a resume and the next pause. No backend has an app-open
	/// handler yet, so no hook adds one.
	/// </summary>
	public class OpenAdEventDelegator : AdsEventDelegator
	{
		private string _trackingPlacement;

		public bool IsLoaded()
		{
			return IsLoaded(out _);
		}

		public void StartEventTracking(string placement)
		{
			_trackingPlacement = placement;
		}

		public void StopEventTracking()
		{
			_trackingPlacement = null;
		}
	}
}
