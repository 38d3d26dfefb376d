using Lanlezo.Core.AnalyticsV2;
using Lanlezo.Core.AnalyticsV2.Handlers;
using Lanlezo.Util;

namespace Lanlezo.LaunchOps.Analytics
{
	/// <summary>
	/// Funnel events take a free-form name; stage events take a stage number, completion also a
	/// score. Before AnalyticsSender.Init they send nothing.
	/// </summary>
	public static class AnalyticsHelper
	{
		public static void SendFunnel_Open(string eventLog)
		{
			AnalyticsSender.FunnelEvent?.SendFunnelEvent(EFunnelCategory.Tutorial, EFunnelAction.Open, eventLog);
		}

		public static void SendFunnel_Start(string eventLog)
		{
			AnalyticsSender.FunnelEvent?.SendFunnelEvent(EFunnelCategory.Tutorial, EFunnelAction.Start, eventLog);
		}

		public static void SendFunnel_End(string eventLog)
		{
			AnalyticsSender.FunnelEvent?.SendFunnelEvent(EFunnelCategory.Tutorial, EFunnelAction.End, eventLog);
		}

		public static void SendStage_Start(int stage)
		{
			AnalyticsSender.StageEvent?.StartStage(stage);
		}

		public static void SendStage_Fail(int stage)
		{
			AnalyticsSender.StageEvent?.FailStage(stage);
		}

		public static void SendStage_Complete(int stage, int score)
		{
			AnalyticsSender.StageEvent?.CompleteStage(stage, score);
		}
	}
}
