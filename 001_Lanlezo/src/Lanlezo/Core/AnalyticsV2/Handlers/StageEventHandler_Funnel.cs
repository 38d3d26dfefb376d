/*
 * Turns stage starts and completions into funnel log strings and passes them to the
 * FunnelEventDelegator that AnalyticsSender exposes. Each start overload asks IsSendable for
 * Marketing.STAGE_START and, if allowed, sends a Marketing event. Each complete overload does the
 * same with Ending.STAGE_COMPLETE and sends an Ending event. The handler keeps no state of its
 * own. The score never enters the log, and the string format depends on which overload is called.
 */
using Lanlezo.Core.AnalyticsV2.Delegator;
using Lanlezo.Core.AnalyticsV2.Handlers;
using Lanlezo.Util;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
	public class StageEventHandler_Funnel : IStageEventHandler
	{
		/// <summary>
		/// Expression-bodied, so every access reads AnalyticsSender.FunnelEvent again instead of
		/// keeping a reference.
		/// </summary>
		private static FunnelEventDelegator Instance => AnalyticsSender.FunnelEvent;

		public void CompleteStage(int stageId, int score)
		{
			// Sendability is checked first, so no string is built when the delegator refuses
			// STAGE_COMPLETE.
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(stageId);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void CompleteStage(int worldId, int stageId, int score)
		{
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(worldId, stageId);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void CompleteStage(int worldId, int stageId, string stateName, int score)
		{
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(worldId, stageId, stateName);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void CompleteStage(string stageType, int stageId, int score)
		{
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(stageType, stageId);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
		{
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(worldType, worldId, stageType, stageId);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
		{
			if (Instance.IsSendable(FunnelData.Ending.STAGE_COMPLETE)) {
				var eventLog = MakeEventLog(worldType, worldId, stageType, stageId, stateName);
				Instance.Ending(eventLog, FunnelData.Ending.STAGE_COMPLETE);
			}
		}

		public void FailStage(int stageId)
		{
		}

		public void FailStage(int worldId, int stageId)
		{
		}

		public void FailStage(int worldId, int stageId, string stateName)
		{
		}

		public void FailStage(string stageType, int stageId)
		{
		}

		public void FailStage(string worldType, int worldId, string stageType, int stageId)
		{
		}

		public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName)
		{
		}

		public void StartStage(int stageId)
		{
			// Starts use the Marketing channel with STAGE_START, while completions above go
			// through Ending.
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(stageId);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}

		public void StartStage(int worldId, int stageId)
		{
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(worldId, stageId);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}

		public void StartStage(int worldId, int stageId, string stateName)
		{
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(worldId, stageId, stateName);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}

		public void StartStage(string stageType, int stageId)
		{
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(stageType, stageId);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}

		public void StartStage(string worldType, int worldId, string stageType, int stageId)
		{
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(worldType, worldId, stageType, stageId);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}

		public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
		{
			if (Instance.IsSendable(FunnelData.Marketing.STAGE_START)) {
				var eventLog = MakeEventLog(worldType, worldId, stageType, stageId, stateName);
				Instance.Marketing(eventLog, FunnelData.Marketing.STAGE_START);
			}
		}


		/// <summary>
		/// Forms with only ids put the number right after the prefix, so 3 gives "Stage3". Typed
		/// forms put an underscore between type and id instead.
		/// </summary>
		private string MakeEventLog(int stageId)
		{
			return $"Stage{stageId}";
		}

		private string MakeEventLog(string stageType, int stageId)
		{
			return $"{stageType}_{stageId}";
		}

		private string MakeEventLog(int worldId, int stageId)
		{
			// For example (2, 5) gives "World2_Stage5", and ("Act", 1, "Boss", 4) gives
			// "Act_1_Boss_4".
			return $"World{worldId}_Stage{stageId}";
		}

		private string MakeEventLog(string worldType, int worldId, string stageType, int stageId)
		{
			return $"{worldType}_{worldId}_{stageType}_{stageId}";
		}

		private string MakeEventLog(int worldId, int stageId, string stateName)
		{
			// String interpolation turns a null state into empty text, so (2, 5, null) gives
			// "World2_Stage5_State".
			return $"World{worldId}_Stage{stageId}_State{stateName}";
		}

		private string MakeEventLog(string worldType, int worldId, string stageType, int stageId, string stateName)
		{
			return $"{worldType}_{worldId}_{stageType}_{stageId}_{stateName}";
		}
	}
}
