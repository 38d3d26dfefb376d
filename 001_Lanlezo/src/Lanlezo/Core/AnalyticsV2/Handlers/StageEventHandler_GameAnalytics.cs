/*
 * Reports stage start, fail and complete as GameAnalytics progression events with the matching
 * GAProgressionStatus. Each overload gets a single progression id from a helper. The helper
 * formats the id, registers it through AddWorld or AddStage when HasWorld or HasStage does not
 * find it, and returns it. Overloads given only a stage use a stage id. Any overload given a world
 * sends the world id alone, so stageId and stateName do not reach the event. Only Complete passes
 * the score, converted to double. The class keeps no fields, so its registration state is held by
 * the GameAnalytics calls.
 */
using Lanlezo.Core.AnalyticsV2.Handlers;
using Lanlezo.Util;
using Firebase.Analytics;
using GameAnalyticsSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class StageEventHandler_GameAnalytics : IStageEventHandler
    {
        public void CompleteStage(int stageId, int score)
        {
            // The integer score becomes a double, so 120 is sent as 120.0.
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionStage(stageId),
                (double)score);
        }

        public void CompleteStage(int worldId, int stageId, int score)
        {
            // Only the world forms the id. CompleteStage(2, 5, score) and CompleteStage(2, 9,
            // score) both report "2".
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionWorld(worldId),
                (double)score);
        }

        public void CompleteStage(int worldId, int stageId, string stateName, int score)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionWorld(worldId),
                (double)score);
        }

        public void CompleteStage(string stageType, int stageId, int score)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionStage(stageType, stageId),
                (double)score);
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionWorld(worldType, worldId),
                (double)score);
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Complete,
                GetProgressionWorld(worldType, worldId),
                (double)score);
        }

        /// <summary>
        /// Fail and Start events carry no score argument. Each event is tagged only by its status
        /// and the id.
        /// </summary>
        public void FailStage(int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionStage(stageId));
        }

        public void FailStage(int worldId, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionWorld(worldId));
        }

        public void FailStage(int worldId, int stageId, string stateName)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionWorld(worldId));
        }

        public void FailStage(string stageType, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionStage(stageType, stageId));
        }

        /// <summary>
        /// The typed world id is used here as well, so ("Act", 2, "Boss", 4) fails "Act_2".
        /// </summary>
        public void FailStage(string worldType, int worldId, string stageType, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionWorld(worldType, worldId));
        }

        public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Fail,
                GetProgressionWorld(worldType, worldId));
        }

        public void StartStage(int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionStage(stageId));
        }

        public void StartStage(int worldId, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionWorld(worldId));
        }

        public void StartStage(int worldId, int stageId, string stateName)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionWorld(worldId));
        }

        public void StartStage(string stageType, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionStage(stageType, stageId));
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionWorld(worldType, worldId));
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
            GameAnalytics.NewProgressionEvent(
                GAProgressionStatus.Start,
                GetProgressionWorld(worldType, worldId));
        }

        /// <summary>
        /// Registration happens before the id is returned, so the first event for world 3 registers
        /// "3" and later calls find it. The same string is passed as both arguments of AddWorld.
        /// </summary>
        private string GetProgressionWorld(int worldId)
        {
            string id = worldId.ToString();
            if (false == GameAnalytics.HasWorld(id)) {
                GameAnalytics.AddWorld(id, id);
            }

            return id;
        }

        /// <summary>
        /// Stage ids are checked with HasStage and registered with AddStage, not the world calls.
        /// Stage 7 becomes "7".
        /// </summary>
        private string GetProgressionStage(int stageId)
        {
            string id = stageId.ToString();
            if (false == GameAnalytics.HasStage(id)) {
                GameAnalytics.AddStage(id, id);
            }

            return id;
        }

        private string GetProgressionWorld(string type, int worldId)
        {
            // string.Format joins type and number, so ("Act", 2) gives "Act_2". A null type gives
            // "_2".
            string id = string.Format("{0}_{1}", type, worldId);
            if (false == GameAnalytics.HasWorld(id)) {
                GameAnalytics.AddWorld(id, id);
            }

            return id;
        }

        private string GetProgressionStage(string type, int stageId)
        {
            // Typed stage ids are built the same way, so ("Boss", 4) gives "Boss_4". They are then
            // checked and registered as stages.
            string id = string.Format("{0}_{1}", type, stageId);
            if (false == GameAnalytics.HasStage(id)) {
                GameAnalytics.AddStage(id, id);
            }

            return id;
        }
    }
}
