using Lanlezo.Core.Analytics;
using UnityEngine;

using ByteBrewSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class StageEventHandler_ByteBrew : IStageEventHandler, IEventHandler
    {
        public void CompleteStage(int stageId, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId), score);
            }
            catch 
            {
            }
        }

        public void CompleteStage(int worldId, int stageId, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId), score);
            }
            catch 
            {
            }
        }

        public void CompleteStage(int worldId, int stageId, string stateName, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId), score);
            }
            catch 
            {
            }
        }

        public void CompleteStage(string stageType, int stageId, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), stageType, BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId), score);
            }
            catch 
            {
            }
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, worldType, worldId, stageType, stageId, score);
            }
            catch 
            {
            }
        }

        public void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Completed, worldType, worldId, stageType, stageId, score);
            }
            catch 
            {
            }
        }

        public void FailStage(int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void FailStage(int worldId, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void FailStage(int worldId, int stageId, string stateName)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void FailStage(string stageType, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), stageType, BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void FailStage(string worldType, int worldId, string stageType, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, worldType, worldId, stageType, stageId);
            }
            catch 
            {
            }
        }

        public void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Failed, worldType, worldId, stageType, stageId);
            }
            catch 
            {
            }
        }

        public void StartStage(int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void StartStage(int worldId, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void StartStage(int worldId, int stageId, string stateName)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), ByteBrewStageType.ATH.ToString(), BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void StartStage(string stageType, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, BalanceV2.Instance.Stage.GetWorldType(stageId), BalanceV2.Instance.Stage.GetWorldId(stageId), stageType, BalanceV2.Instance.Stage.GetPlayWorldStageId(stageId));
            }
            catch 
            {
            }
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, worldType, worldId, stageType, stageId);
            }
            catch 
            {
            }
        }

        public void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName)
        {
            try
            {
                this.Send(ByteBrewProgressionTypes.Started, worldType, worldId, stageType, stageId);
            }
            catch 
            {
            }
        }

        private void Send(ByteBrewSDK.ByteBrewProgressionTypes types, string worldType, int worldId, string stageType, int stageId)
        {
            try
            {
#if UNITY_INCLUDE_BYTEBREW
                ByteBrew.NewProgressionEvent(types, worldType, worldId, stageType, stageId);
#endif
            }
            catch
            {
            }
        }

        private void Send(ByteBrewSDK.ByteBrewProgressionTypes types, string worldType, int worldId, string stageType, int stageId, int score)
        {
            try
            {
#if UNITY_INCLUDE_BYTEBREW
                ByteBrew.NewProgressionEvent(types, worldType, worldId, stageType, stageId, score);
#endif
            }
            catch
            {
            }
        }
    }
}
