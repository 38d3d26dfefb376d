/*
 * A custom-event parameter holding a long, turned into a Firebase Analytics Parameter under its
 * name.
 */
using Firebase.Analytics;

namespace Lanlezo.Core.AnalyticsV2
{
    public class CustomEventLongParam : CustomEventParam<long>
    {
        public long? LongValue => value;

        public Parameter ToParameter()
        {
            return new Parameter(name, value);
        }
    }
}
