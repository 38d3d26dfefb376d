using System.Collections.Generic;
using ByteBrewSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class CustomEventHandler_ByteBrew : ICustomEventHandler
    {
        public void SendCustomEvent(
            string eventName,
            List<CustomEventStringParam> stringParams = null,
            List<CustomEventLongParam> longParams = null,
            List<CustomEventDoubleParam> doubleParams = null)
        {
            // The event name is sent both as the ByteBrew event name and as a parameter.
            Dictionary<string, string> dic = new()
            {
                { "BB_custom_event_name", eventName },
            };

            TryAppend<CustomEventStringParam, string>(stringParams, dic);
            TryAppend<CustomEventLongParam, long>(longParams, dic);
            TryAppend<CustomEventDoubleParam, double>(doubleParams, dic);

            AnalyticsSender.TryAppendUserPropertiesTo(dic);
            ByteBrew.NewCustomEvent(eventName, dic);
        }

        private void TryAppend<T, U>(List<T> paramList, Dictionary<string, string> dest)
            where T : CustomEventParam<U>
        {
            if (paramList == null)
                return;

            foreach (T param in paramList)
            {
                // Params with a null or empty value are skipped. Keys get the BB_custom_event_
                // prefix. A duplicate key, e.g. two params with the same Param, or one named
                // "name", keeps the value already there.
                if (!string.IsNullOrEmpty(param.StrValue))
                    dest.TryAdd($"BB_custom_event_{param.Param}", param.StrValue);
            }
        }
    }
}
