/*
 * Keeps the player's profile in one static UserData record, which Init loads from a local file and
 * Save writes back. Property setters go through Set, which stores the value and raises a dirty
 * flag, so Save writes the file only when something has changed since the last write. The caller
 * decides when Save runs. Init must run before any other member, because every accessor reads the
 * static record directly. Coin, NoAds and the separate big-coin file also notify listeners, and
 * the daily banner counts are keyed by the local calendar day.
 */
using System;
using System.Numerics;
using Firebase.Analytics;
using UnityEngine;

namespace Lanlezo.Core
{
    public partial class User
    {
        /// <summary>
        /// JsonUtility serializes the whole record, so these public field names are the on-disk
        /// format; after a rename, older saves load that field as its default.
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
            
            /// <summary>
            /// createTime is set once when Init builds a new profile, and updateTime is restamped
            /// on every save, both as ISO 8601 round-trip UTC strings.
            /// </summary>
            public string createTime;
            
            public string updateTime;

            /// <summary>
            /// The three banner arrays are parallel: each is indexed by banner ID and sized
            /// BANNER_ID_MAX.
            /// </summary>
            public int[] banner_total_cnt;

            public int[] banner_daily_cnt;

            /// <summary>
            /// Holds the Today day number on which the matching banner_daily_cnt entry was last
            /// counted.
            /// </summary>
            public int[] banner_daily_time;

            /// <summary>
            /// The skin arrays are indexed by skin ID, and Init gives any missing one SKIN_ID_MAX
            /// entries.
            /// </summary>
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
                try
                {
                    var json = FileSaveUtil.Load(FILENAME_DATA);
                    // A null from Load is passed on as null, so Init creates a new profile.
                    return json == null ? null : JsonUtility.FromJson<UserData>(json);
                }
                catch (Exception e)
                {
                    // A corrupt file is dropped: the profile starts afresh and the next save replaces it.
                    DebugEx.Error(e);
                    return null;
                }
            }

            public void SaveToLocal()
            {
                // The stamp is set before serializing so that the written JSON carries its own
                // save time.
                updateTime = DateTime.UtcNow.ToString("o");
                FileSaveUtil.Save(FILENAME_DATA, JsonUtility.ToJson(this));
            }
            
            /// <summary>
            /// Replaces all three arrays with zeroed ones, which discards any existing counts.
            /// </summary>
            public void InitCPBannerInfo()
            {
                banner_total_cnt  = new int[BANNER_ID_MAX];
                banner_daily_cnt  = new int[BANNER_ID_MAX];
                banner_daily_time = new int[BANNER_ID_MAX];
            }
        }
        
        private const int SKIN_ID_MAX     = 100;
        private const int BANNER_ID_MAX   = 10;

        /// <summary>
        /// Shared by every accessor below; it stays null until Init runs.
        /// </summary>
        private static UserData _data;
        /// <summary>
        /// Set raises this flag and Save lowers it; it decides whether Save touches the disk.
        /// </summary>
        private static bool     _dirty;
        
        /// <summary>
        /// This value is not part of UserData, so it lasts only for the session and starts at 0
        /// after a restart.
        /// </summary>
        private static int _lastLoseCoin;
        
        /// <summary>
        /// The same flag is passed for both trailing options of FileSaveUtil.Save when the big-coin
        /// file is written.
        /// </summary>
        private const bool   USE_ENCODE_BIGCOIN  = true;
        private const string FILENAME_BIGCOIN    = "UserData_BigCoin";
        private const string FILENAME_DATA       = "UserData";

        private static ChangedCoinEvent    _changedCoinEvent          = null;
        private static ChangeBigCoinEvent  _changeBigCoinEvent        = null;

        public static Action RefreshNoAds = null;

        public static DateTime LastAdTime;

        public static void Init()
        {
            _data = UserData.LoadFromLocal() ?? new UserData { createTime = DateTime.UtcNow.ToString("o") };
            // Only banner_total_cnt is checked; when it is missing, all three banner arrays are
            // recreated together.
            if (_data.banner_total_cnt == null)
                _data.InitCPBannerInfo();
            _data.skin_piece_cnt ??= new int[SKIN_ID_MAX];
            _data.skin_unlock ??= new bool[SKIN_ID_MAX];
            _data.skin_find ??= new bool[SKIN_ID_MAX];
            // ??= keeps any existing event objects, so listeners attached before a repeated Init
            // stay subscribed.
            _changedCoinEvent ??= new ChangedCoinEvent();
            _changeBigCoinEvent ??= new ChangeBigCoinEvent();
        }

        public static bool IsInitialize
        {
            get
            {
                return _data != null;
            }
        }
        
        public static void Save()
        {
            // When nothing has changed, Save skips the write.
            if (!_dirty)
                return;
            _data.SaveToLocal();
            // The flag is cleared only after SaveToLocal returns, so if the write throws, the data
            // stays dirty and the next Save tries again.
            _dirty = false;
        }

        /// <summary>
        /// The ref parameter accepts both record fields and array elements, and the dirty flag is
        /// raised even when the new value equals the old one.
        /// </summary>
        private static void Set<T>(ref T field, T value)
        {
            field = value;
            _dirty = true;
        }

        /// <summary>
        /// Uses the local date; DayNumber counts days since 1 January 0001, so consecutive days
        /// differ by exactly one and daily counts reset at local midnight.
        /// </summary>
        private static int Today => DateOnly.FromDateTime(DateTime.Now).DayNumber;
        
        public static int Coin
        {
            get
            {
                return _data.coin;
            }
            set
            {
                Set(ref _data.coin, value);
                // The event fires after the value is stored, so handlers that read Coin see the
                // new amount.
                _changedCoinEvent?.Invoke(value);
            }
        }
        
        public static int RoundCoin
        {
            get
            {
                return _data.roundCoin;
            }
            set
            {
                Set(ref _data.roundCoin, value);
            }
        }
        
        public static int LastLoseCoin
        {
            get
            {
                return _lastLoseCoin;
            }
            set
            {
                _lastLoseCoin = value;
            }
        }
        
        /// <summary>
        /// Set-only: each assignment is written at once to its own file, bypassing _dirty and Save,
        /// and then listeners are notified.
        /// </summary>
        public static BigInteger BigCoin
        {
            set
            {
                FileSaveUtil.Save(FILENAME_BIGCOIN, value.ToString(), USE_ENCODE_BIGCOIN, USE_ENCODE_BIGCOIN);
                _changeBigCoinEvent?.Invoke(value);
            }
        }
        
        public static ChangedCoinEvent OnChangedCoinEvent
        {
            get
            {
                return _changedCoinEvent;
            }
            // The setter is private, so outside code can only subscribe to the event object that
            // Init created.
            private set
            {
                _changedCoinEvent = value;
            }
        }
        
        public static ChangeBigCoinEvent OnChangeBigCoinEvent
        {
            get
            {
                return _changeBigCoinEvent;
            }
            private set
            {
                _changeBigCoinEvent = value;
            }
        }
        
        public static int Key
        {
            get
            {
                return _data.key;
            }
            set
            {
                Set(ref _data.key, value);
            }
        }

        public static int Stage
        {
            get
            {
                return _data.stage;
            }
            set
            {
                Set(ref _data.stage, value);
            }
        }
        
        /// <summary>
        /// 랭킹에 등록될 이름
        /// </summary>
        public static string NickName
        {
            get
            {
                return _data.nick_name;
            }
            set
            {
                Set(ref _data.nick_name, value);
            }
        }

        /// <summary>
        /// 랭킹에 표시될 국가
        /// </summary>
        public static string Country
        {
            get
            {
                return _data.country;
            }
            set
            {
                Set(ref _data.country, value);
            }
        }

        public static int Skin
        {
            get
            {
                return _data.skin;
            }
            set
            {
                Set(ref _data.skin, value);
            }
        }
        
        public static int Item
        {
            get
            {
                return _data.item;
            }
            set
            {
                Set(ref _data.item, value);
            }
        }
        
        public static bool IsCountryUnlocked
        {
            get
            {
                return _data.is_country_unlocked;
            }
            set
            {
                Set(ref _data.is_country_unlocked, value);
            }
        }

        public static int Color
        {
            get
            {
                return _data.color;
            }
            set
            {
                Set(ref _data.color, value);
            }
        }
        
        public static int AdImpressionCount
        {
            get
            {
                return _data.adimpressionCount;
            }
            set
            {
                Set(ref _data.adimpressionCount, value);
            }
        }

        public static int IsImpressionCount
        {
            get
            {
                return _data.isimpressionCount;
            }
            set
            {
                Set(ref _data.isimpressionCount, value);
            }
        }

        public static int RvImpressionCount
        {
            get
            {
                return _data.rvimpressionCount;
            }
            set
            {
                Set(ref _data.rvimpressionCount, value);
            }
        }
        
        public static int Score
        {
            get
            {
                return _data.score;
            }
            set
            {
                Set(ref _data.score, value);
            }
        }
        
        public static int LastRanking
        {
            get
            {
                return _data.last_ranking;
            }
            set
            {
                Set(ref _data.last_ranking, value);
            }
        }
        
        public static string FIREBASE_UID
        {
            get
            {
                return _data.fb_id;
            }
            set
            {
                Set(ref _data.fb_id, value);
            }
        }
        

        /// <summary>
        /// skinID must lie within the array's bounds, otherwise an IndexOutOfRangeException is
        /// thrown; the same holds for the other skin and banner lookups.
        /// </summary>
        public static int GetSkinCnt(int skinID)
        {
            return _data.skin_piece_cnt[skinID];
        }
        
        public static bool IsSkinFound(int skinID)
        {
            return _data.skin_find[skinID];
        }
        
        public static bool IsSkinUnlocked(int skinID)
        {
            return _data.skin_unlock[skinID];
        }
        
        
        public static void IncreaseSkinCnt(int skinID, int val)
        {
            // Adds val to the stored count, for example 2 plus 3 gives 5. A negative val lowers
            // the count, and nothing bounds the result.
            Set(ref _data.skin_piece_cnt[skinID], _data.skin_piece_cnt[skinID] + val);
        }
        
        public static void SetSkinFound(int skinID)
        {
            Set(ref _data.skin_find[skinID], true);
        }
        
        public static void SetSkinUnlocked(int skinID)
        {
            Set(ref _data.skin_unlock[skinID], true);
        }

        public static void SetSkinUnlockedAll()
        {
            // Array.Fill writes every element directly, bypassing Set, so the dirty flag is raised
            // by hand on the next line.
            Array.Fill(_data.skin_unlock, true);
            _dirty = true;
        }
        
        public static bool IsRewardShown
        {
            get
            {
                return _data.is_reward_shown;
            }
            set
            {
                Set(ref _data.is_reward_shown, value);
            }
        }
        
        public static bool NoAds
        {
            get
            {
                return _data.no_ads;
            }
            set
            {
                Set(ref _data.no_ads, value);
                // The callback runs after the value is stored, so handlers see the updated
                // setting.
                RefreshNoAds?.Invoke();
            }
        }
        
        public static bool IsOnOpenAppAds
        {
            get
            {
                return _data.isOnOpenAppAds;
            }
            set
            {
                Set(ref _data.isOnOpenAppAds, value);
            }
        }

        

        public static int GetDailyBannerCount(int bannerID)
        {
            // For example, with a stored day N and a count of 3, this returns 3 on day N and 0 on
            // day N+1, without clearing the stored count.
            return _data.banner_daily_time[bannerID] == Today ? _data.banner_daily_cnt[bannerID] : 0;
        }

        public static int GetBannerCount(int bannerID)
        {
            return _data.banner_total_cnt[bannerID];
        }

        public static void IncreaseBannerCount(int bannerID)
        {
            // The count is read through GetDailyBannerCount before the day is restamped, so a
            // count left over from an earlier day restarts at 1 instead of adding to the old
            // value.
            Set(ref _data.banner_daily_cnt[bannerID], GetDailyBannerCount(bannerID) + 1);
            // This write and the total increment below rely on the dirty flag that Set raised on
            // the previous line.
            _data.banner_daily_time[bannerID] = Today;
            _data.banner_total_cnt[bannerID]++;
        }
    }
}
