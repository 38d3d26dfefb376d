/*
 * Sends design events to ByteBrew as custom events named eventName, each carrying a string
 * dictionary of its category parts and its name. Overloads without a value also add how many times
 * this instance has sent that event name, counted by AddCallCount. Overloads with a value send the
 * value instead and leave the count untouched. Each overload fills only the category keys it has
 * arguments for, from main through sub 2.
 */
using System.Collections.Generic;
using ByteBrewSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// DesignEventHandler
    /// SendEvent(string eventName, float eventValue=default)
    /// SendEvent(string category, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue=default)
    /// </summary>
    public class DesignEventHandler_ByteBrew : IDesignEventHandler
    {
        /// <summary>
        /// Key names sent to ByteBrew; they are distinct, so the dictionary initializers below
        /// never hit a duplicate key.
        /// </summary>
        private const string KEY_CALL_COUNT     = "call_cnt";
        private const string KEY_CATEGORY_MAIN  = "category_main";
        private const string KEY_CATEGORY_SUB_1 = "category_sub_1";
        private const string KEY_CATEGORY_SUB_2 = "category_sub_2";
        private const string KEY_EVENT_NAME     = "event_name";
        private const string KEY_EVENT_VALUE    = "event_value";

        public void SendEvent(string eventName)
        {
            // The count is taken before the event is sent, so it includes this call.
            int callCount = this.AddCallCount(eventName);

            Dictionary<string, string> dic = new()
            {
                { KEY_EVENT_NAME, eventName },
                { KEY_CALL_COUNT, callCount.ToString() },
            };

            // The event name is both the ByteBrew event name and the event_name value.
            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(string eventName, float eventValue)
        {
            // float.ToString() uses the current culture, so a value such as 1.5 may be sent as
            // "1,5" on some devices.
            Dictionary<string, string> dic = new()
            {
                { KEY_EVENT_NAME, eventName },
                { KEY_EVENT_VALUE, eventValue.ToString() },
            };
            
            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(string category, string eventName)
        {
            // Example: SendEvent("a", "x") then SendEvent("b", "x") send call_cnt 1 and then 2,
            // since the count is keyed on the event name alone, not on its categories.
            int callCount = this.AddCallCount(eventName);
            
            // A null category is stored as a null value; only a null key would make the
            // initializer throw.
            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, category },
                { KEY_EVENT_NAME, eventName },
                { KEY_CALL_COUNT, callCount.ToString() },
            };

            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(string category, string eventName, float eventValue)
        {
            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, category },
                { KEY_EVENT_NAME, eventName },
                { KEY_EVENT_VALUE, eventValue.ToString() },
            };

            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(string mainCategory, string subCategory, string eventName)
        {
            int callCount = this.AddCallCount(eventName);

            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, mainCategory },
                { KEY_CATEGORY_SUB_1, subCategory },
                { KEY_EVENT_NAME, eventName },
                { KEY_CALL_COUNT, callCount.ToString() },
            };

            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(string mainCategory, string subCategory, string eventName, float eventValue)
        {
            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, mainCategory },
                { KEY_CATEGORY_SUB_1, subCategory },
                { KEY_EVENT_NAME, eventName },
                { KEY_EVENT_VALUE, eventValue.ToString() },
            };
            
            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(
            string mainCategory,
            string subCategory1,
            string subCategory2,
            string eventName)
        {
            int callCount = this.AddCallCount(eventName);

            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, mainCategory },
                { KEY_CATEGORY_SUB_1, subCategory1 },
                { KEY_CATEGORY_SUB_2, subCategory2 },
                { KEY_EVENT_NAME, eventName },
                { KEY_CALL_COUNT, callCount.ToString() },
            };

            ByteBrew.NewCustomEvent(eventName, dic);
        }

        public void SendEvent(
            string mainCategory,
            string subCategory1,
            string subCategory2,
            string eventName,
            float eventValue)
        {
            Dictionary<string, string> dic = new()
            {
                { KEY_CATEGORY_MAIN, mainCategory },
                { KEY_CATEGORY_SUB_1, subCategory1 },
                { KEY_CATEGORY_SUB_2, subCategory2 },
                { KEY_EVENT_NAME, eventName },
                { KEY_EVENT_VALUE, eventValue.ToString() },
            };

            ByteBrew.NewCustomEvent(eventName, dic);
        }

        /// <summary>
        /// Lives only as long as this handler object and is not saved, so counts start again at 1
        /// with a new instance or run.
        /// </summary>
        private readonly Dictionary<string, int> _callCountSet = new();

        /// <summary>
        /// Counts the calls per event name in this run: the first call gives 1.
        /// </summary>
        private int AddCallCount(string eventName)
        {
            // A missing name leaves callCount at 0 before the increment; a name already at 2 is
            // stored and returned as 3.
            _callCountSet.TryGetValue(eventName, out int callCount);
            _callCountSet[eventName] = ++callCount;
            return callCount;
        }
    }
}
