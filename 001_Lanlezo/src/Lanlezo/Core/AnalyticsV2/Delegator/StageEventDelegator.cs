/*
 * Fans each stage event out to every stage handler in its list, in the order the backend hooks
 * added them. The start, complete and fail families take the same sets of keys (stage, world,
 * types, state name), and only completion adds a score. With no handlers in the list, every call
 * does nothing. DispatchCustom does not use the list: it sends through AnalyticsSender and Adjust
 * directly.
 */
using com.adjust.sdk;
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	public class StageEventDelegator : EventDelegator<IStageEventHandler>
	{
		/// <summary>
		/// Each overload passes its arguments unchanged to every handler, so a handler must
		/// implement all six shapes even if it ignores some.
		/// </summary>
		public void StartStage(int stageId) { foreach (var item in _handlerList) item.StartStage(stageId); }
		public void StartStage(int worldId, int stageId) { foreach (var item in _handlerList) item.StartStage(worldId, stageId); }
		public void StartStage(int worldId, int stageId, string stateName) { foreach (var item in _handlerList) item.StartStage(worldId, stageId, stateName); }
		public void StartStage(string stageType, int stageId) { foreach (var item in _handlerList) item.StartStage(stageType, stageId); }
		public void StartStage(string worldType, int worldId, string stageType, int stageId) { foreach (var item in _handlerList) item.StartStage(worldType, worldId, stageType, stageId); }
		public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName) { foreach (var item in _handlerList) item.StartStage(worldType, worldId, stageType, stageId, stateName); }

		/// <summary>
		/// Same key shapes as StartStage, with the score always last; e.g. CompleteStage(2, 5, 300)
		/// is world 2, stage 5, score 300.
		/// </summary>
		public void CompleteStage(int stageId, int score) { foreach (var item in _handlerList) item.CompleteStage(stageId, score); }
		public void CompleteStage(int worldId, int stageId, int score) { foreach (var item in _handlerList) item.CompleteStage(worldId, stageId, score); }
		public void CompleteStage(int worldId, int stageId, string stateName, int score) { foreach (var item in _handlerList) item.CompleteStage(worldId, stageId, stateName, score); }
		public void CompleteStage(string stageType, int stageId, int score) { foreach (var item in _handlerList) item.CompleteStage(stageType, stageId, score); }
		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score) { foreach (var item in _handlerList) item.CompleteStage(worldType, worldId, stageType, stageId, score); }
		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score) { foreach (var item in _handlerList) item.CompleteStage(worldType, worldId, stageType, stageId, stateName, score); }

		/// <summary>
		/// Same key shapes as StartStage, without a score.
		/// </summary>
		public void FailStage(int stageId) { foreach (var item in _handlerList) item.FailStage(stageId); }
		public void FailStage(int worldId, int stageId) { foreach (var item in _handlerList) item.FailStage(worldId, stageId); }
		public void FailStage(int worldId, int stageId, string stateName) { foreach (var item in _handlerList) item.FailStage(worldId, stageId, stateName); }
		public void FailStage(string stageType, int stageId) { foreach (var item in _handlerList) item.FailStage(stageType, stageId); }
		public void FailStage(string worldType, int worldId, string stageType, int stageId) { foreach (var item in _handlerList) item.FailStage(worldType, worldId, stageType, stageId); }
		public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName) { foreach (var item in _handlerList) item.FailStage(worldType, worldId, stageType, stageId, stateName); }

		/// <summary>
		/// A one-off event by name (first_open_event): a custom event to the custom backends, and
		/// Adjust's first-open token from AdjustEventSettings when the asset holds one.
		/// </summary>
		public void DispatchCustom(string eventName)
		{
			// The custom event goes first, whatever happens with Adjust below.
			AnalyticsSender.CustomEvent.Send(eventName);
			// A missing settings asset makes the left side null, which is not true, so Adjust is
			// skipped the same way as when the asset holds no first-open token.
			if (AdjustEventSettings.Instance?.TryGetFirstOpenEventToken(AdjustEventSettings.EFirstOpenStyle.App, out string token) == true)
			{
				Adjust.trackEvent(new AdjustEvent(token));
			}
		}

		/// <summary>
		/// The backend hooks follow. Each one adds only its own backend's handler, so a backend
		/// whose hook is never run gets no stage events.
		/// </summary>
		protected override void TryAddGameAnalyticsHandler()
		{
			_handlerList.Add(new StageEventHandler_GameAnalytics());
		}

		protected override void TryAddFirebaseHandler()
		{
			_handlerList.Add(new StageEventHandler_Firebase());
		}

		protected override void TryAddAdjust()
		{
			_handlerList.Add(new StageEventHandler_Adjust());
		}

		/// <summary>
		/// ByteBrew's hook adds two handlers, ByteBrew's own first and the funnel second, so both
		/// get each stage call in that order.
		/// </summary>
		protected override void TryAddByteBrew()
		{
			_handlerList.Add(new StageEventHandler_ByteBrew());
			// The stage funnel goes out through FunnelEvent, and only while the settings turn it on.
			_handlerList.Add(new StageEventHandler_Funnel());
		}
	}
}
