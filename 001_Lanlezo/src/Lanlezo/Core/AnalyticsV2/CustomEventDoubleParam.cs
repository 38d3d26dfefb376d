/*
 * A custom-event parameter holding a double, turned into a Firebase Analytics Parameter under its
 * name.
 */
using Firebase.Analytics;

namespace Lanlezo.Core.AnalyticsV2
{
    public class CustomEventDoubleParam : CustomEventParam<double>
    {
        public double? DoubleValue => value;

        public Parameter ToParameter()
        {
            return new Parameter(name, value);
        }
    }
}
