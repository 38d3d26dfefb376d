using Lanlezo.Core.AnalyticsV2;

namespace Lanlezo.Core.Analytics
{
    /// <summary>
    /// The stage balance the stage handlers look a stage up in. The game has one world, so stage n
    /// is stage n of world 1, whose type is the analytics settings' world prefix.
    /// </summary>
    public class BalanceV2
    {
        public static BalanceV2 Instance { get; } = new BalanceV2();

        public _Stage Stage { get; } = new _Stage();

        public class _Stage
        {
            public string GetWorldType(int stageId) => AnalyticsSender.Settings.StageSettings.Prefix_World;

            public int GetWorldId(int stageId) => 1;

            public int GetPlayWorldStageId(int stageId) => stageId;
        }
    }
}
