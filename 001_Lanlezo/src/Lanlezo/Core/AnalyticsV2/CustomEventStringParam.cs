/*
 * A custom-event string parameter, turned into a Firebase Analytics Parameter under its name.
 */
using Firebase.Analytics;

namespace Lanlezo.Core.AnalyticsV2
{
    public class CustomEventStringParam : CustomEventParam<string>
    {
        public Parameter ToParameter()
        {
            return new Parameter(name, value);
        }
    }
}
