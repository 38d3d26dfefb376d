/*
 * Unity asset holding the analytics options: logging, the Adjust app token, automatic stage funnel
 * options, and a nested group of world and stage strings, each exposed through a read-only
 * property.
 */
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2
{
    public class AnalyticsV2Settings : ScriptableObject
    {
        /// <summary>
        /// DebugLogger checks this through UseLog once the settings are loaded.
        /// </summary>
        [SerializeField]
        private bool _useLog;
        [SerializeField]
        private string _adjustAppToken;

        /// <summary>
        /// Header and Space only change the inspector layout, not the stored data.
        /// </summary>
        [SerializeField, Header("FUNNEL")]
        private bool _useStageAutoFunnel;
        /// <summary>
        /// Stored as a plain int with no range check here; it is read together with
        /// UseStageAutoFunnel.
        /// </summary>
        [SerializeField]
        private int _autoFunnelLastStage;

        [SerializeField, Space, Header("STAGE")]
        private _StageSettings _stageSetting;
        public bool UseLog => _useLog;
        public string AdjustAppToken => _adjustAppToken;
        public bool UseStageAutoFunnel => _useStageAutoFunnel;
        public int AutoFunnelLastStage => _autoFunnelLastStage;
        public _StageSettings StageSettings => _stageSetting;

        /// <summary>
        /// Marked Serializable so Unity saves it inline inside the asset.
        /// </summary>
        [System.Serializable]
        public class _StageSettings
        {
            [SerializeField]
            private string _prefix_world;
            [SerializeField]
            private string _prefix_stage;

            [SerializeField]
            private string _adjust_world;
            [SerializeField]
            private string _adjust_stage;

            public string Prefix_World => _prefix_world;
            public string Prefix_Stage => _prefix_stage;
            public string AdjustKey_World => _adjust_world;
            public string AdjustKey_Stage => _adjust_stage;
        }
    }
}
