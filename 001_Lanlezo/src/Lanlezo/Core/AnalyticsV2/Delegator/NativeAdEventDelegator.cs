namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// No backend has a native ad handler yet, so no hook adds one.
	/// </summary>
	public class NativeAdEventDelegator : AdsEventDelegator
	{
	}
}
