/*
 * Holds the Adjust event tokens set up in a Unity asset and answers lookups by event kind.
 * Instance loads the asset from Resources on first access and calls Init. Init copies the three
 * serialized lists into dictionaries keyed by style; specific-value events are keyed by a combined
 * hash of value style, action and value instead. The TryGet methods read only those dictionaries,
 * so they work only on an instance that came through Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2
{
    public class AdjustEventSettings : ScriptableObject
    {
        private const string RESOURCE_PATH = "Lanlezo/AdjustEventSettings";

        private static AdjustEventSettings _instance;
        public static AdjustEventSettings Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed asset as null. If the
                // asset is missing, Resources.Load returns null and Init is skipped, so the next
                // access tries loading again.
                if (_instance == null)
                {
                    _instance = Resources.Load<AdjustEventSettings>(RESOURCE_PATH);
                    if (_instance != null)
                        _instance.Init();
                }
                return _instance;
            }
        }

        /// <summary>
        /// These serialized lists are what gets edited in the asset; the dictionaries below are
        /// built from them at runtime by Init.
        /// </summary>
        [SerializeField]
        private List<FirstOpenEventInfo> _firstOpenEventInfos;
        [SerializeField]
        private List<SpecificValueEventInfo> _specificValueEventInfos;
        [SerializeField]
        private List<IapEventInfo> _iapEventInfos;

        //append variavle
        private Dictionary<EFirstOpenStyle, FirstOpenEventInfo> _firstOpenEventInfoSet;
        /// <summary>
        /// Several tokens can share one value style when their action or value differs. For
        /// example, Level with Start and 5, and Level with End and 5, get separate entries.
        /// </summary>
        private Dictionary<int, SpecificValueEventInfo> _specificValueEventInfoSet;
        private Dictionary<EIapActionStyle, IapEventInfo> _iapEventInfoSet;

        public enum EFirstOpenStyle
        {
            Unknown,
            App,
            Shop,
            Shop_RewardedVideo,
        }

        [Serializable]
        public class FirstOpenEventInfo
        {
            public EFirstOpenStyle FirstOpenStyleEnum;
            public string EventToken;
        }

        public enum ESpecificValueStyle
        {
            Unknown,
            /// <summary>
            /// Unity saves enum fields as their integer values, so these explicit numbers are what
            /// stored entries point to.
            /// </summary>
            Level = 10,
            AdImpression_All = 20,
            AdImpression_Interstitial = 21,
            AdImpression_RewardedVideo = 22,
            AdImpression_Banner = 23,
        }

        public enum ESpecificActionStyle
        {
            Unknown,
            Start,
            End,
            Allways,
        }

        [Serializable]
        public class SpecificValueEventInfo
        {
            public ESpecificValueStyle ValueStyleEnum;
            public ESpecificActionStyle ActionStyleEnum;
            public int Value;
            public string EventToken;
        }

        public enum EIapActionStyle
        {
            Unknown,
            NoAds,
        }

        [Serializable]
        public class IapEventInfo
        {
            public EIapActionStyle ActionStyleEnum;
            public string EventToken;
        }

        public bool TryGetFirstOpenEventToken(EFirstOpenStyle style, out string token)
        {
            token = default;

            // On a miss the token stays null.
            if (_firstOpenEventInfoSet.TryGetValue(style, out var eventInfo) == false)
            {
                return false;
            }

            token = eventInfo.EventToken;
            return true;
        }

        public bool TryGetSpecificEventToken(ESpecificValueStyle valueStyle, ESpecificActionStyle actionStyle, int value, out string token)
        {
            token = default;

            // The key must come from the same GetHashCode that Init uses, or lookups would not
            // match the stored keys.
            int eventKey = GetHashCode(valueStyle, actionStyle, value);
            if (_specificValueEventInfoSet.TryGetValue(eventKey, out var eventInfo) == false)
            {
                return false;
            }

            token = eventInfo.EventToken;
            return true;
        }

        public bool TryGetIapEventToken(EIapActionStyle style, out string token)
        {
            token = default;

            if (_iapEventInfoSet.TryGetValue(style, out var eventInfo) == false)
            {
                return false;
            }

            token = eventInfo.EventToken;
            return true;
        }

        private void Init()
        {
            // ??= keeps an existing dictionary, and Clear drops entries from an earlier run, so
            // calling Init again rebuilds from the current lists.
            _firstOpenEventInfoSet ??= new(_firstOpenEventInfos.Count);
            _firstOpenEventInfoSet.EnsureCapacity(_firstOpenEventInfos.Count);
            _firstOpenEventInfoSet.Clear();
            foreach (var info in _firstOpenEventInfos)
            {
                // Assigning through the indexer means a later entry with the same style replaces
                // an earlier one rather than throwing, as Add would.
                _firstOpenEventInfoSet[info.FirstOpenStyleEnum] = info;
            }

            _specificValueEventInfoSet ??= new(_specificValueEventInfos.Count);
            _specificValueEventInfoSet.EnsureCapacity(_specificValueEventInfos.Count);
            _specificValueEventInfoSet.Clear();
            foreach (var info in _specificValueEventInfos)
            {
                int key = GetHashCode(info.ValueStyleEnum, info.ActionStyleEnum, info.Value);
                _specificValueEventInfoSet[key] = info;
            }

            _iapEventInfoSet ??= new(_iapEventInfos.Count);
            _iapEventInfoSet.EnsureCapacity(_iapEventInfos.Count);
            _iapEventInfoSet.Clear();
            foreach (var info in _iapEventInfos)
            {
                _iapEventInfoSet[info.ActionStyleEnum] = info;
            }
        }

        private int GetHashCode(ESpecificValueStyle valueStyle, ESpecificActionStyle actionStyle, int value)
        {
            // HashCode.Combine is seeded per process, so these keys only have meaning in memory
            // and are rebuilt on each Init.
            return HashCode.Combine(valueStyle, actionStyle, value);
        }
    }
}
