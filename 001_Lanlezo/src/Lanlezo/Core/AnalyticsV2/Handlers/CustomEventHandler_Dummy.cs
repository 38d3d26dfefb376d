/*
 * Discards custom events: SendCustomEvent ignores its event name and all three parameter lists and
 * sends nothing.
 */
using System.Collections.Generic;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class CustomEventHandler_Dummy : ICustomEventHandler
    {
        public void SendCustomEvent(
            string eventName,
            List<CustomEventStringParam> stringParams = null,
            List<CustomEventLongParam> longParams = null,
            List<CustomEventDoubleParam> doubleParams = null)
        {

        }
    }
}
