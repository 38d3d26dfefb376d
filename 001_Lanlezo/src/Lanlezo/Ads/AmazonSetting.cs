/*
 * Asset holding the Amazon app id and slot ids for Android and iOS, loaded lazily from Resources
 * and read through properties that pick the entry for the running platform.
 */
using System;
using UnityEngine;

namespace Lanlezo.Ads
{
    public class AmazonSetting : ScriptableObject
    {
        [Serializable]
        public class SlotIds
        {
            public string Banner;
            public string Interstitial;
            public string RewardedVideo;
        }

        [Serializable]
        public class PlatformInfo
        {
            public string Id;
            public SlotIds SlotIds;
        }

        [SerializeField]
        private PlatformInfo _aosPlatformInfo;

        [Space]
        [SerializeField]
        private PlatformInfo _iosPlatformInfo;

        private static AmazonSetting _instance;
        public static AmazonSetting Instance 
        {
            get 
            { 
                if (_instance == null)
                    _instance = Resources.Load<AmazonSetting>(nameof(AmazonSetting));
                return _instance;
            }
        }


        private PlatformInfo CurPlatform
        {
            get 
            { 
                // Any platform other than an iPhone player, the editor included, gets the Android
                // entry.
                return Application.platform == RuntimePlatform.IPhonePlayer ? _iosPlatformInfo : _aosPlatformInfo; 
            }
        }

        public string AppId
        {
            get 
            { 
                return CurPlatform.Id; 
            }
        }

        public string BannerSlotId
        {
            get 
            { 
                // Slot ids are read through CurPlatform on every access rather than cached.
                return CurPlatform.SlotIds.Banner; 
            }
        }

        public string InterstitialSlotId
        {
            get 
            { 
                return CurPlatform.SlotIds.Interstitial; 
            }
        }

        public string RewardedVideoSlotId
        { 
            get 
            { 
                return CurPlatform.SlotIds.RewardedVideo; 
            }
        }
    }
}
