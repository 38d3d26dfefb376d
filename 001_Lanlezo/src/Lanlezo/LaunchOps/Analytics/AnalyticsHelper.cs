using Lanlezo.Util;

namespace Lanlezo.LaunchOps.Analytics
{
	/// <summary>
	/// Funnel events take a free-form name; stage events take a stage number, completion also a
	/// score.
	/// </summary>
	public static class AnalyticsHelper
	{
		public static void SendFunnel_Open(string eventLog)
		{
		}

		public static void SendFunnel_Start(string eventLog)
		{
		}

		public static void SendFunnel_End(string eventLog)
		{
		}

		public static void SendStage_Start(int stage)
		{
		}

		public static void SendStage_Fail(int stage)
		{
		}

		public static void SendStage_Complete(int stage, int score)
		{
		}
	}
}
