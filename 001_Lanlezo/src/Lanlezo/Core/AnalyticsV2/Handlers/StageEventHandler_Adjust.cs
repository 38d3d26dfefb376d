/*
 * Reports stage starts and completions to Adjust as tracked events, keyed only by the numeric
 * stage id. Every StartStage and CompleteStage overload discards its world, type, state name and
 * score arguments and funnels into the single-id overload, which calls a private sender. Each
 * sender looks up a per-stage token in the AdjustEventSettings singleton, attaches the id as a
 * callback parameter and tracks the event, catching and discarding any exception. FailStage
 * overloads report nothing.
 */
using System.Collections.Generic;
using UnityEngine;

using com.adjust.sdk;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls in any order.
    /// </summary>
    public class StageEventHandler_Adjust : IStageEventHandler, IEventHandler
    {
        /// <summary>
        /// The score is not passed on; only stageId reaches Adjust, and the other five overloads
        /// route through here, so changing this method changes all of them.
        /// </summary>
        public void CompleteStage(int stageId, int score)
        {
            this.SendCompleteEvent(stageId);
        }

        /// <summary>
        /// worldId is dropped, so the same stageId in two different worlds produces identical
        /// Adjust events.
        /// </summary>
        public void CompleteStage(int worldId, int stageId, int score)
        {
            this.CompleteStage(stageId, score);
        }

        public void CompleteStage(int worldId, int stageId, string stateName, int score)
        {
            this.CompleteStage(stageId, score);
        }

        public void CompleteStage(string stageType, int stageId, int score)
        {
            this.CompleteStage(stageId, score);
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
        {
            this.CompleteStage(stageId, score);
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
        {
            this.CompleteStage(stageId, score);
        }

        /// <summary>
        /// All six FailStage overloads are empty, so stage failures never reach Adjust.
        /// </summary>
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

        /// <summary>
        /// The other five StartStage overloads delegate here with only their stageId.
        /// </summary>
        public void StartStage(int stageId)
        {
            this.SendStartEvent(stageId);
        }

        public void StartStage(int worldId, int stageId)
        {
            this.StartStage(stageId);
        }

        public void StartStage(int worldId, int stageId, string stateName)
        {
            this.StartStage(stageId);
        }

        public void StartStage(string stageType, int stageId)
        {
            this.StartStage(stageId);
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId)
        {
            this.StartStage(stageId);
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
            this.StartStage(stageId);
        }

        private void SendStartEvent(int stageId)
        {
            try
            {
                // The token is looked up in AdjustEventSettings as Level/Start/stageId. A stage
                // with no token gets an event without one, which Adjust reports as missing.
                AdjustEventSettings.Instance.TryGetSpecificEventToken(AdjustEventSettings.ESpecificValueStyle.Level, AdjustEventSettings.ESpecificActionStyle.Start, stageId, out string adjTag);
                com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(adjTag);
                // The id is sent as its decimal string, so stage 12 arrives as stage_id "12".
                adjustEvent.setCallbackParameters(new Dictionary<string, string>
                {
                    {
                        "stage_id",
                        stageId.ToString()
                    }
                });
                // Any exception from the settings lookup, event creation or tracking is swallowed
                // by the empty catch, so a failure is silent to the caller.
                com.adjust.sdk.Adjust.trackEvent(adjustEvent);
            }
            catch 
            {
            }
        }

        private void SendCompleteEvent(int stageId)
        {
            try
            {
                // Completion is sent only when this stage has a non-empty Level/End token; stages
                // without one report nothing to Adjust.
                AdjustEventSettings.Instance.TryGetSpecificEventToken(AdjustEventSettings.ESpecificValueStyle.Level, AdjustEventSettings.ESpecificActionStyle.End, stageId, out string adjustStageSuccessTag);
                if (!string.IsNullOrEmpty(adjustStageSuccessTag))
                {
                    com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(adjustStageSuccessTag);
                    adjustEvent.setCallbackParameters(new Dictionary<string, string>
                    {
                        {
                            "stage_id",
                            stageId.ToString()
                        }
                    });
                    // Sent with the same stage_id callback parameter as the start event, so start
                    // and completion for a stage share one key.
                    com.adjust.sdk.Adjust.trackEvent(adjustEvent);
                }
            }
            catch
            {
            }
        }
    }
}
