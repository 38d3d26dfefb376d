/*
 * Sends design events to GameAnalytics by joining the category parts and the event name with
 * underscores into one event id, main category first. Overloads with a value pass it on as the
 * event's value; the others send no value.
 */
using GameAnalyticsSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// DesignEventHandler
    /// SendEvent(string eventName, float eventValue=default)
    /// SendEvent(string category, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue=default)
    /// </summary>
    public class DesignEventHandler_GameAnalytics : IDesignEventHandler
    {
        public void SendEvent(string eventName)
        {
            GameAnalytics.NewDesignEvent(eventName);
        }

        public void SendEvent(string eventName, float eventValue)
        {
            GameAnalytics.NewDesignEvent(eventName, eventValue);
        }

        public void SendEvent(string category, string eventName)
        {
            // Example: ("shop", "buy") becomes "shop_buy". Because parts are joined by
            // underscores, ("a_b", "c") and ("a", "b_c") both give "a_b_c", and a null part
            // becomes empty, so (null, "buy") gives "_buy".
            GameAnalytics.NewDesignEvent($"{category}_{eventName}");
        }

        public void SendEvent(string category, string eventName, float eventValue)
        {
            GameAnalytics.NewDesignEvent($"{category}_{eventName}", eventValue);
        }

        public void SendEvent(string mainCategory, string subCategory, string eventName)
        {
            GameAnalytics.NewDesignEvent($"{mainCategory}_{subCategory}_{eventName}");
        }

        public void SendEvent(string mainCategory, string subCategory, string eventName, float eventValue)
        {
            GameAnalytics.NewDesignEvent($"{mainCategory}_{subCategory}_{eventName}", eventValue);
        }

        public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName)
        {
            // Four parts keep their argument order: ("m", "s1", "s2", "e") becomes "m_s1_s2_e".
            GameAnalytics.NewDesignEvent($"{mainCategory}_{subCategory1}_{subCategory2}_{eventName}");
        }

        public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue)
        {
            GameAnalytics.NewDesignEvent($"{mainCategory}_{subCategory1}_{subCategory2}_{eventName}", eventValue);
        }
    }
}
