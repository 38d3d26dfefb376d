using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class StageEventHandler_Dummy : IStageEventHandler, IEventHandler
    {
        private string WorldStr(string type, int worldId)
        {
            if (!string.IsNullOrEmpty(type))
            {
                return "type:" + type + "/worldId:" + worldId.ToString();
            }
            return worldId.ToString();
        }

        private string StageStr(string type, int stageId)
        {
            if (!string.IsNullOrEmpty(type))
            {
                return "type:" + type + "/stageId:" + stageId.ToString();
            }
            return stageId.ToString();
        }

        private string WorldStr(int worldId)
        {
            return worldId.ToString();
        }

        private string StageStr(int stageId)
        {
            return stageId.ToString();
        }

        public void CompleteStage(int stageId, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] stageId: " +  this.StageStr(stageId) + ", score: " + score.ToString());
#endif
        }

        public void CompleteStage(int worldId, int stageId, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] worldId: " + this.WorldStr(worldId) + ", stageId: " + this.StageStr(stageId) + ", score: " + score.ToString());
#endif
        }

        public void CompleteStage(int worldId, int stageId, string stateName, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] worldId: " + this.WorldStr(worldId) + ", stageId: " + this.StageStr(stageId) + ", stateName: " + stateName + ", score: " + score.ToString());
#endif
        }

        public void CompleteStage(string stageType, int stageId, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] stageType: " + stageType + ", stageId: " + this.StageStr(stageType, stageId) + ", score: " + score.ToString());
#endif
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] worldType: " + worldType + ", worldId: " + this.WorldStr(worldType, worldId) + ", stageType: " + stageType + ", stageId: " + this.StageStr(stageType, stageId) + ", score: " + score.ToString());
#endif
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[CompleteStage] worldType: " + worldType + ", worldId: " + this.WorldStr(worldType, worldId) + ", stageType: " + stageType + ", stageId: " + this.StageStr(stageType, stageId) + ", stateName: " + stateName + ", score: " + score.ToString());
#endif
        }

        public void FailStage(int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] stageId: " + this.StageStr(stageId));
#endif
        }

        public void FailStage(int worldId, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] worldId: " + this.WorldStr(worldId) + "/stageId: " + this.StageStr(stageId));
#endif
        }

        public void FailStage(int worldId, int stageId, string stateName)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] worldId: " + this.WorldStr(worldId) + "/stageId: " + this.StageStr(stageId) + "/stateName: " + stateName);
#endif
        }

        public void FailStage(string stageType, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] stageType: " + stageType + "/stageId: " + this.StageStr(stageType, stageId));
#endif
        }

        public void FailStage(string worldType, int worldId, string stageType, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] worldType: " + worldType + "/worldId: " + this.WorldStr(worldType, worldId) + "/stageType: " + stageType + "/stageId: " + this.StageStr(stageType, stageId));
#endif
        }

        public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[FailStage] worldType: " + worldType + "/worldId: " + this.WorldStr(worldType, worldId) + "/stageType: " + stageType + "/stageId: " + this.StageStr(stageType, stageId) + "/stateName: " + stateName);
#endif
        }

        public void StartStage(int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[Start] stageId: " + this.StageStr(stageId));
#endif
        }

        public void StartStage(int worldId, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[StartStage] worldId: " + this.WorldStr(worldId) + "/stageId: " + this.StageStr(stageId));
#endif
        }

        public void StartStage(int worldId, int stageId, string stateName)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[StartStage] worldId: " + this.WorldStr(worldId) + "/stageId: " + this.StageStr(stageId) + "/stateName: " + stateName);
#endif
        }

        public void StartStage(string stageType, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[StartStage] stageType: " + stageType + "/stageId: " + this.StageStr(stageType, stageId));
#endif
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[StartStage] worldType: " + worldType + "/worldId: " + this.WorldStr(worldType, worldId) + "/stageType: " + stageType + "/stgeId: " + this.StageStr(stageType, stageId));
#endif
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
#if DEBUG
            Debug.Log(LOG_PRIFIX + "[StartStage] worldType: " + worldType + "/worldId: " + this.WorldStr(worldType, worldId) + "/stageType: " + stageType + "/stgeId: " + this.StageStr(stageType, stageId) + "/stateName: " + stateName);
#endif
        }

        private const string LOG_PRIFIX = "<color=#ff8855>[AnalyticsV2]</color>";
    }
}
