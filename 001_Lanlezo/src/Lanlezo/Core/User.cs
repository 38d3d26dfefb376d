using System;
using System.Numerics;
using Firebase.Analytics;
using UnityEngine;

namespace Lanlezo.Core
{
    public partial class User
    {
        /// <summary>
        /// Marked Serializable. Unity matches saved values to fields by name, so renaming a field
        /// loses the value stored under its old name.
        /// </summary>
        [Serializable]
        public class UserData
        {
            public int score;

            public int last_ranking;

            public string fb_id;

            public int color;

            public int skin;

            public int item;

            public int coin;

            public int key;

            public int stage;

            public int adimpressionCount;

            public int rvimpressionCount;

            public int isimpressionCount;

            public string nick_name;

            public string country;
            
            public string createTime;
            
            public string updateTime;

            /// <summary>
            /// The arrays below are null in a newly constructed UserData. They must be created
            /// before any indexing, or a NullReferenceException is thrown.
            /// </summary>
            public int[] banner_total_cnt;

            public int[] banner_daily_cnt;

            public int[] banner_daily_time;

            public int[] skin_piece_cnt;
            
            public bool[] skin_unlock;

            public bool[] skin_find;

            public bool is_country_unlocked;

            public bool is_reward_shown;

            public bool no_ads;

            public int roundCoin;

            public bool isOnOpenAppAds;
            
            public static UserData LoadFromLocal()
            {
                return null;
            }

            public void SaveToLocal()
            {
            }
            
            public void InitCPBannerInfo()
            {
            }
        }
        
        private const int SKIN_ID_MAX     = 100;
        private const int BANNER_ID_MAX   = 10;

        /// <summary>
        /// All profile state is static, so the whole process shares one profile. It stays null
        /// until something assigns it.
        /// </summary>
        private static UserData _data;
        private static bool     _dirty;
        
        private static int _lastLoseCoin;
        
        private const bool   USE_ENCODE_BIGCOIN  = true;
        private const string FILENAME_BIGCOIN    = "UserData_BigCoin";

        /// <summary>
        /// The field is static, so every subscriber across all scenes shares this one instance.
        /// </summary>
        private static ChangedCoinEvent    _changedCoinEvent          = null;

        /// <summary>
        /// This starts as null, so callers must null-check before invoking it (for example
        /// RefreshNoAds?.Invoke()). Calling a null delegate throws NullReferenceException.
        /// </summary>
        public static Action RefreshNoAds = null;

        /// <summary>
        /// This holds DateTime.MinValue until something assigns it. Any elapsed time measured from
        /// it before the first assignment comes out extremely large.
        /// </summary>
        public static DateTime LastAdTime;

        public static void Init()
        {
        }

        public static bool IsInitialize
        {
            get
            {
                return default(bool);
            }
        }
        
        public static void Save()
        {
        }
        
        public static int Coin
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int RoundCoin
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int LastLoseCoin
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        /// <summary>
        /// This property is write-only and has no getter. BigInteger has no fixed upper limit,
        /// while Coin is an int that tops out at 2,147,483,647.
        /// </summary>
        public static BigInteger BigCoin
        {
            set
            {
            }
        }
        
        /// <summary>
        /// The setter is private, so code outside User can read this event but cannot replace it.
        /// </summary>
        public static ChangedCoinEvent OnChangedCoinEvent
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }
        
        /// <summary>
        /// As with OnChangedCoinEvent, only User itself can replace this event.
        /// </summary>
        public static ChangeBigCoinEvent OnChangeBigCoinEvent
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }
        
        public static int Key
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }

        public static int Stage
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        /// <summary>
        /// 랭킹에 등록될 이름
        /// </summary>
        public static string NickName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// 랭킹에 표시될 국가
        /// </summary>
        public static string Country
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public static int Skin
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int Item
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static bool IsCountryUnlocked
        {
            get
            {
                return default(bool);
            }
            set
            {
            }
        }

        public static int Color
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int AdImpressionCount
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }

        public static int IsImpressionCount
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }

        public static int RvImpressionCount
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int Score
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static int LastRanking
        {
            get
            {
                return default(int);
            }
            set
            {
            }
        }
        
        public static string FIREBASE_UID
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        

        public static int GetSkinCnt(int skinID)
        {
            return default(int);
        }
        
        public static bool IsSkinFound(int skinID)
        {
            return default(bool);
        }
        
        public static bool IsSkinUnlocked(int skinID)
        {
            return default(bool);
        }
        
        
        public static void IncreaseSkinCnt(int skinID, int val)
        {
        }
        
        public static void SetSkinFound(int skinID)
        {
        }
        
        public static void SetSkinUnlocked(int skinID)
        {
        }

        public static void SetSkinUnlockedAll()
        {
        }
        
        public static bool IsRewardShown
        {
            get
            {
                return default(bool);
            }
            set
            {
            }
        }
        
        public static bool NoAds
        {
            get
            {
                return default(bool);
            }
            set
            {
            }
        }
        
        public static bool IsOnOpenAppAds
        {
            get
            {
                return default(bool);
            }
            set
            {
            }
        }

        

        public static int GetDailyBannerCount(int bannerID)
        {
            return default(int);
        }

        public static int GetBannerCount(int bannerID)
        {
            return default(int);
        }

        public static void IncreaseBannerCount(int bannerID)
        {
        }
    }
}
