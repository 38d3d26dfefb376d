/*
 * Reports stage start, complete and fail to Firebase Analytics. Each public overload builds a
 * world label and a stage label, then calls SendStartEvent or SendEndEvent. SendStartEvent records
 * the start time and labels, then logs StageStart. SendEndEvent logs a single StageEnd event for
 * both completion and failure, with an is_complete flag of "Y" or "N" and the seconds elapsed
 * since the start. It logs only when the labels match the most recent start, so a start must come
 * before the end of the same stage. A non-empty state name adds a separate StageProgress_Event.
 */
using System;
using Lanlezo.Core.AnalyticsV2.Handlers;
using Lanlezo.Util;
using Firebase.Analytics;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
	public class StageEventHandler_Firebase : IStageEventHandler
	{
		/// <summary>
		/// Set by every start; SendEndEvent subtracts it from DateTime.UtcNow to get the duration.
		/// </summary>
		DateTime _startTime;
		/// <summary>
		/// Labels of the most recent start. They stay null until the first start, and labels built
		/// here are never null, so any end sent before a start is dropped.
		/// </summary>
		string   _lastStage;
		string   _lastWorld;
		string   _lastStateName;

		// Firebase에서는 완료/실패 이벤트가 따로 존재하지 않고, StageEnd 이벤트로 완료 실패를 구분한다.
		public void CompleteStage(int stageId, int score)
		{
			// Overloads without a world report world 1, so CompleteStage(5, score) ends
			// "World_1"/"Stage_5". The score is not sent to Firebase.
			SendEndEvent(DefaultWorldStr(1), DefaultStageStr(stageId), null, true);
		}

		public void CompleteStage(int worldId, int stageId, int score)
		{
			SendEndEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), null, true);
		}

		public void CompleteStage(int worldId, int stageId, string stateName, int score)
		{
			SendEndEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), stateName, true);
		}

		public void CompleteStage(string stageType, int stageId, int score)
		{
			SendEndEvent(DefaultWorldStr(1), TypeIdToStr(stageType, stageId), null, true);
		}

		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
		{
			SendEndEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), null, true);
		}

		public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
		{
			SendEndEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), stateName, true);
		}

		public void FailStage(int stageId)
		{
			SendEndEvent(DefaultWorldStr(1), DefaultStageStr(stageId), null, false);
		}

		public void FailStage(int worldId, int stageId)
		{
			SendEndEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), null, false);
		}

		public void FailStage(int worldId, int stageId, string stateName)
		{
			SendEndEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), stateName, false);
		}

		public void FailStage(string stageType, int stageId)
		{
			SendEndEvent(DefaultWorldStr(1), TypeIdToStr(stageType, stageId), null, false);
		}

		public void FailStage(string worldType, int worldId, string stageType, int stageId)
		{
			SendEndEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), null, false);
		}

		public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName)
		{
			SendEndEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), stateName, false);
		}

		public void StartStage(int stageId)
		{
			SendStartEvent(DefaultWorldStr(1), DefaultStageStr(stageId), null);
		}

		public void StartStage(int worldId, int stageId)
		{
			SendStartEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), null);
		}

		public void StartStage(int worldId, int stageId, string stateName)
		{
			SendStartEvent(DefaultWorldStr(worldId), DefaultStageStr(stageId), stateName);
		}

		public void StartStage(string stageType, int stageId)
		{
			SendStartEvent(DefaultWorldStr(1), TypeIdToStr(stageType, stageId), null);
		}

		public void StartStage(string worldType, int worldId, string stageType, int stageId)
		{
			SendStartEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), null);
		}

		public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
		{
			SendStartEvent(TypeIdToStr(worldType, worldId), TypeIdToStr(stageType, stageId), stateName);
		}

		/// <summary>
		/// Typed labels join type and id, so ("Boss", 3) gives "Boss_3". The default helpers give
		/// "World_2" and "Stage_3".
		/// </summary>
		private string TypeIdToStr(string type, int id)
		{
			return type + "_" + id;
		}

		private string DefaultWorldStr(int id)
		{
			return "World_" + id;
		}

		private string DefaultStageStr(int id)
		{
			return "Stage_" + id;
		}

		private void SendEndEvent(string world, string stage, string stateName, bool isComplete)
		{
			// 다른 스테이지를 클리어/실패했는데, 같은 스테이지가 도중 다시 시작되는 경우를 방지한다.
			if (stage != _lastStage || world != _lastWorld) {
				// Both labels must equal those of the last start: after starting World_1/Stage_2,
				// CompleteStage(3, score) logs nothing. Nothing is cleared after logging, so a
				// second end for the same stage also logs, timed from the same start.
				return;
			}

			if (_startTime != null) {
				// Each label is percent-encoded, so "Boss Room_3" is sent as "Boss%20Room_3". The
				// duration is a double, for example 90.5 for ninety and a half seconds.
				Parameter[] eventParams = {
					new Parameter("world", Uri.EscapeDataString(world)),
					new Parameter("stage", Uri.EscapeDataString(stage)),
					new Parameter("is_complete", Uri.EscapeDataString(isComplete ? "Y" : "N")),
					new Parameter("duration", (DateTime.UtcNow - _startTime).TotalSeconds)
				};

				// The state is logged as its own event before StageEnd. The empty check also keeps
				// a null state out of EscapeDataString.
				if (false == string.IsNullOrEmpty(stateName)) {
					Parameter[] arrParam = { new Parameter("state", Uri.EscapeDataString(stateName)) };
					FirebaseAnalytics.LogEvent("StageProgress_Event", arrParam);
				}

				FirebaseAnalytics.LogEvent("StageEnd", eventParams);

			}
		}

		private void SendStartEvent(string world, string stage, string stateName)
		{
			// Recording comes before logging, so a later end event can match this start.
			_startTime   = DateTime.UtcNow;
			_lastStage     = stage;
			_lastWorld     = world;
			_lastStateName = stateName;

			Parameter[] eventParams = {
				new Parameter("world", Uri.EscapeDataString(world)),
				new Parameter("stage", Uri.EscapeDataString(stage))
			};
			if (false == string.IsNullOrEmpty(stateName)) {
				Parameter[] arrParam = { new Parameter("state", Uri.EscapeDataString(stateName)) };
				FirebaseAnalytics.LogEvent("StageProgress_Event", arrParam);
			}

			FirebaseAnalytics.LogEvent("StageStart", eventParams);
		}
	}
}
