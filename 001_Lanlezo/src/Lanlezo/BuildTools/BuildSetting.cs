using System;
using System.Linq;
using UnityEngine;

namespace Lanlezo.BuildTools
{
    /// <summary>
    /// 빌드 셋팅 스크립터블
    /// </summary>
    public class BuildSetting : ScriptableObject
    {
        static BuildSetting _instance;
        static BuildSetting singleton
        {
            get
            {
                if (_instance == null)
                {
                    SuperLogger.Log("[BuildSetting] try to ref BuildSetting");
                    BuildSetting[] instances = Resources.LoadAll<BuildSetting>("");
                    SuperLogger.Log("[BuildSetting] loaded scriptable instances : " + instances.Length);
                    Array.ForEach(instances, o => SuperLogger.Log($"name: {o.name}, developer: {o._developerId}"));
                    _instance = instances.FirstOrDefault(o => o.name.Equals(Application.identifier + ".BuildSetting"));
                    SuperLogger.Log("[BuildSetting] load instance for " + Application.identifier + "_BuildSetting : " + _instance);
                }

                return _instance;
            }
        }

        [SerializeField]
        bool _dev = true;
        [SerializeField]
        string _code = "";
        [SerializeField]
        string _adjust;
        [SerializeField]
        string _adjust_secret;
        [SerializeField]
        string _apple_store_id;

        [Space, Header("Developer Info"), SerializeField]
        string _slack;
        [SerializeField]
        string _developerId;

        #region Banner,Full Video,Reward Video

        [Space, Header("Android Ads Id"), SerializeField]
        string _rewardedVideo_aos;
        [SerializeField]
        string _interstitial_aos;
        [SerializeField]
        string _banner_aos;
        [Space, Header("iOS Ads Id"), SerializeField]
        string _rewardedVideo_ios;
        [SerializeField]
        string _interstitial_ios;
        [SerializeField]
        string _banner_ios;

        [Space, Header("MREC Ads Id"), SerializeField]
        string _mrec_aos;
        [SerializeField]
        string _mrec_ios;

        [Space, Header("App Open Ads Id"), SerializeField]
        string _appopen_ads_aos;
        [SerializeField]
        string _appopen_ads_ios;

        #endregion

        [Space, SerializeField]
        Sprite _partnerLogo;

        [Space, SerializeField]
        bool _isOnDebugLogAtReleaseMode;
        [SerializeField]
        bool _isDeployAll;

        public static string CODE
        {
            get
            {
                return singleton != null ? singleton._code : "";
            }
        }
        #region Real Service Key
        public static string FIREBASE_URL
        {
            get
            {
                return "https://" + Application.identifier + ".firebaseio.com/";
            }
        }
        public static string SLACK
        {
            get { return singleton != null ? singleton._slack : ""; }
        }
        public static string DEVELOPER_ID
        {
            get { return singleton != null ? singleton._developerId : ""; }
        }

        public static string ADJUST_KEY { get { return singleton != null ? singleton._adjust : ""; } }
        public static string ADJUST_SECRET { get { return singleton != null ? singleton._adjust_secret : ""; } }

        public static string APPLE_STORE_ID { get { return singleton != null ? singleton._apple_store_id : ""; } }

        public static string INTERSTITIAL_AD_ID
        {
            get
            {
#if UNITY_IOS
                return singleton._interstitial_ios;
#elif UNITY_ANDROID
                return singleton._interstitial_aos;
#else
                return "";
#endif
            }
        }
        public static string BANNER_AD_ID
        {
            get
            {
#if UNITY_IOS
                return singleton._banner_ios;
#elif UNITY_ANDROID
                return singleton._banner_aos;
#else
                return "";
#endif
            }
        }
        public static string REWARDED_AD_ID
        {
            get
            {
#if UNITY_IOS
                return singleton._rewardedVideo_ios;
#elif UNITY_ANDROID
                return singleton._rewardedVideo_aos;
#else
                return "";
#endif
            }
        }
        public static string MREC_AD_ID
        {
            get
            {
#if UNITY_IOS
                return singleton._mrec_ios;
#elif UNITY_ANDROID
                return singleton._mrec_aos;
#else
                return "";
#endif
            }
        }
        public static string APPOPEN_AD_ID
        {
            get
            {
#if UNITY_IOS
                return singleton._appopen_ads_ios;
#elif UNITY_ANDROID
                return singleton._appopen_ads_aos;
#else
                return "";
#endif
            }
        }

        #endregion

        public static Sprite PartnerLogo { get { return singleton != null ? singleton._partnerLogo : null; } }

        public static bool IS_DEV
        {
            get
            {
                return singleton != null ? singleton._dev : false;
            }
        }

        public static bool IS_DeployAll
        {
            get
            {
                return singleton._isDeployAll;
            }
        }

        public static bool IS_ON_DEBUGLOG_AT_RELEASEMODE
        {
            get
            {
                return singleton != null ? singleton._isOnDebugLogAtReleaseMode : false;
            }
        }
    }
}
