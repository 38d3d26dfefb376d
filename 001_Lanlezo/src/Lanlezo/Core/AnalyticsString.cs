/*
 * Holds a currency name constant and enums of placements and item types and IDs for analytics,
 * plus the interface of an app-update notification popup. Several enum members are lower case or
 * end in an underscore, so the spelling of each name matters if the names are used as text.
 */
using UnityEngine;

namespace Lanlezo.Core
{
    public class AnalyticsString
    {

        public const string COIN = "coin";

        /// <summary>
        /// Names shared with AD_Placement, such as flag, have different numbers here: flag is 0
        /// here but 1 there, because AD_Placement starts with none. Converting between the two
        /// enums therefore has to go by name, not by cast.
        /// </summary>
        public enum FB_Placement
        {
            flag, shopcoin, shopopen_cool_, levelend, unlock_cool_, levelend_ad3x, skinshop, levelend_play, skinshop_cute, random_unlock, app_start,
        }

        public enum ItemType
        {
            buy, reward, holiday_item
        }
        public enum ItemID
        {
            LevelEnd, RoundEnd, LevelendAd3x, LevelendAd, Shop, SkinShop, LevelendPlay, RandomUnlock, TreasureShop, BonusGame
        }

        public enum AD_Placement
        {
            /// <summary>
            /// Because none is first, it is the default value of any AD_Placement field.
            /// </summary>
            none,
            flag,
            shopcoin,
            shopopen_cool_,
            levelend,
            unlock_cool_,
            treasurebox,
            colorchange,
            levelend_ad3x,
            shop_coin,
            shop_item_,
            shadow_open,
            undo,
            redo,
            skinshop,
            ThemePurchase,
            special_enter,
            magic_mid,
            magic_end,
            bonus_enter,
            jump_daily,
            ThemeUnlock,
            ThemeAdCo,
        }
    }
    public interface IUpdateNotifyPopupView
    {
        /// <summary>
        /// The popup's outcome reaches onCloseCallback as an AppUpdateNotifyManager.EResult.
        /// </summary>
        void Show(System.Action<AppUpdateNotify.AppUpdateNotifyManager.EResult> onCloseCallback);
        void Hide();
    }
}
