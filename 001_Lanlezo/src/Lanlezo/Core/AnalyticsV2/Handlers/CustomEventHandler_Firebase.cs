/*
 * Turns a custom event into one Firebase Analytics event. String, long and double parameters are
 * appended in that order, skipping any with a null value, then AnalyticsSender adds user
 * properties and the whole list is logged under eventName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using Parameter = Firebase.Analytics.Parameter;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class CustomEventHandler_Firebase : ICustomEventHandler
    {
        public void SendCustomEvent(
            string eventName,
            List<CustomEventStringParam> stringParams = null,
            List<CustomEventLongParam> longParams = null,
            List<CustomEventDoubleParam> doubleParams = null)
        {
            List<Parameter> fbParams = new();
            
            TryAppend<CustomEventStringParam, string>(stringParams,
                p => p.StrValue != null,
                p => fbParams.Add(new Parameter(p.Param, p.StrValue))
            );
            
            TryAppend<CustomEventLongParam, long>(longParams,
                p => p.LongValue != null,
                p => fbParams.Add(new Parameter(p.Param, p.LongValue.Value))
            );
            
            TryAppend<CustomEventDoubleParam, double>(doubleParams,
                p => p.DoubleValue != null,
                p => fbParams.Add(new Parameter(p.Param, p.DoubleValue.Value))
            );

            AnalyticsSender.TryAppendUserPropertiesToFBParam(fbParams);
            // Parameters added with the same name are all passed on; nothing here removes
            // duplicates.
            FirebaseAnalytics.LogEvent(eventName, fbParams.ToArray());
        }

        private void TryAppend<TParam, UValue>(
            List<TParam> parameters,
            Func<TParam, bool> onValidateValue,
            Action<TParam> onAppend)
            where TParam : CustomEventParam<UValue>
        {
            if (parameters == null)
                return;

            // Where is lazy, so the filter runs on each item as the foreach reaches it; a null
            // list has already returned above.
            var validParamList = parameters.Where(onValidateValue);
            foreach (var param in validParamList)
                onAppend(param);
        }
    }
}
