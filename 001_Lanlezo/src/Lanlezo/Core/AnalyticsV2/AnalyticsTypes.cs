/*
 * Enums that tag an analytics backend, the ad SDK an error came from, and the steps of the
 * interstitial ad funnel. It also defines a generic named parameter that carries its value as
 * text.
 */
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2
{
    public enum EThirdParty
    {
        Unknown = 0,
        GameAnalytics,
        Firebase,
    }

    public enum EErrorFromType
    {
        Unknown = 0,
        MaxSdk,
        Admob,
        LevelPlay,
    }

    public enum EInterstitialAdsFunnel
    {
        /// <summary>
        /// The steps run S, 1 to 10, then E, so the declared order also gives each step its number
        /// (0 to 11).
        /// </summary>
        ADFN_ISC_S,
        ADFN_ISC_1_CHECK,
        ADFN_ISC_2_ON,
        ADFN_ISC_3_LV,
        ADFN_ISC_4_INTER,
        ADFN_ISC_5_N_N,
        ADFN_ISC_6_TRY,
        ADFN_ISC_7_CALLBACK,
        ADFN_ISC_8_ID,
        ADFN_ISC_9_READY,
        ADFN_ISC_10_CALL,
        ADFN_ISC_E,

    }

    public class CustomEventParam<T>
    {
        public string name;
        public T value;
        /// <summary>
        /// A user property stays set across events until it is removed.
        /// </summary>
        public bool isPermanent;

        public string Param => name;
        /// <summary>
        /// Null when value is null; otherwise the value's own ToString, which the ToString override
        /// below also returns.
        /// </summary>
        public string StrValue => value?.ToString();

        public override string ToString() => StrValue;
    }
}
