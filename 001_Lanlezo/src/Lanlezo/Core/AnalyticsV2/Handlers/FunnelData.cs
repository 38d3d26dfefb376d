namespace Lanlezo.Core.AnalyticsV2.Handlers
{
	/// <summary>
	/// The stage funnel's keys, each the funnel action it sends: a stage's start is a step of the
	/// marketing funnel, its completion of the ending one.
	/// </summary>
	public static class FunnelData
	{
		public static class Marketing
		{
			public const EFunnelAction STAGE_START = EFunnelAction.Start;
		}

		public static class Ending
		{
			public const EFunnelAction STAGE_COMPLETE = EFunnelAction.End;
		}
	}
}
