using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Logs an event to Firebase with its parameters given by name: text as text, numbers as whole numbers.
    /// </summary>
    public static class FirebaseAnalyticsWrapper
    {
        public static void LogEvent(string name, Dictionary<string, object> parameters)
        {
            FirebaseAnalytics.LogEvent(name, parameters.Select(pair => pair.Value is string text
                ? new Parameter(pair.Key, text)
                : new Parameter(pair.Key, System.Convert.ToInt64(pair.Value))).ToArray());
        }
    }
}
