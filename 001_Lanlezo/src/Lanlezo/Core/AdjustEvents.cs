/*
 * Keeps the event token strings for analytics milestones in a Unity ScriptableObject asset,
 * reached through a lazily filled static accessor. The first read of singleton searches Resources
 * for the asset and caches it in a static field. Callers read each public string field as the
 * token for one milestone, and its value comes from the asset's serialized data.
 */
using UnityEngine;

namespace Lanlezo.Core
{
    public class AdjustEvents : ScriptableObject
    {
        public static AdjustEvents singleton
        {
            get
            {
                // With nothing cached, the lookup runs; the comparison goes through
                // UnityEngine.Object's equality, so a destroyed asset also counts as missing.
                if (_instance == null)
                {
                    // Loads every AdjustEvents asset under the "ScriptableObject/" path in any
                    // Resources folder; if several match, only the first element returned is used.
                    AdjustEvents[] scripatables = Resources.LoadAll<AdjustEvents>("ScriptableObject/");

                    if (scripatables.Length > 0)
                    {
                        _instance = scripatables[0];
                    }
                    else
                    {
                        // With no asset found, a bare instance is made, so every event string it
                        // holds is null.
                        _instance = new AdjustEvents();
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// Shared by all reads of singleton; stays null until the first read.
        /// </summary>
        private static AdjustEvents _instance;

        #region 게임 초반 이벤트
        [SerializeField]
        public string first_open;
        [SerializeField]
        public string level_1_start;
        [SerializeField]
        public string level_1_end;
        [SerializeField]
        public string level_2_start;
        [SerializeField]
        public string level_2_end;
        [SerializeField]
        public string level_3_start;
        [SerializeField]
        public string level_3_end;
        #endregion

        #region 
        /// <summary>
        /// Level-end milestones cover each level from 4 to 10, then every tenth level up to 150, so
        /// a level such as 11 or 25 has no field.
        /// </summary>
        [SerializeField]
        public string level_4_end;
        [SerializeField]
        public string level_5_end;
        [SerializeField]
        public string level_6_end;
        [SerializeField]
        public string level_7_end;
        [SerializeField]
        public string level_8_end;
        [SerializeField]
        public string level_9_end;
        [SerializeField]
        public string level_10_end;
        [SerializeField]
        public string level_20_end;
        [SerializeField]
        public string level_30_end;
        [SerializeField]
        public string level_40_end;
        [SerializeField]
        public string level_50_end;
        [SerializeField]
        public string level_60_end;
        [SerializeField]
        public string level_70_end;
        [SerializeField]
        public string level_80_end;
        [SerializeField]
        public string level_90_end;
        [SerializeField]
        public string level_100_end;
        [SerializeField]
        public string level_110_end;
        [SerializeField]
        public string level_120_end;
        [SerializeField]
        public string level_130_end;
        [SerializeField]
        public string level_140_end;
        [SerializeField]
        public string level_150_end;
        #endregion

        #region AppLovin 광고 시청 노출
        /// <summary>
        /// Impression milestones go 1, 3, 5, 10, then every ten up to 100.
        /// </summary>
        [SerializeField]
        public string ad_impression_1;
        [SerializeField]
        public string ad_impression_3;
        [SerializeField]
        public string ad_impression_5;
        [SerializeField]
        public string ad_impression_10;
        [SerializeField]
        public string ad_impression_20;
        [SerializeField]
        public string ad_impression_30;
        [SerializeField]
        public string ad_impression_40;
        [SerializeField]
        public string ad_impression_50;
        [SerializeField]
        public string ad_impression_60;
        [SerializeField]
        public string ad_impression_70;
        [SerializeField]
        public string ad_impression_80;
        [SerializeField]
        public string ad_impression_90;
        [SerializeField]
        public string ad_impression_100;
        #endregion

        #region 상정 구매와 관련된 이벤트
        [SerializeField]
        public string first_visit_shop;
        [SerializeField]
        public string first_shop_ad_reward;
        #endregion
    }
}
