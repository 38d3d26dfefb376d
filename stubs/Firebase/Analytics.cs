// Stand-in for Firebase Analytics (Firebase.Analytics): keeps each logged event, as "name key=value ...", and logs it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }

        public override string ToString() => Name + "=" + System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static class FirebaseAnalytics
    {
        public const string ParameterItemId = "item_id";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string EventAdImpression = "ad_impression";
        public const string ParameterValue = "value";
        public const string ParameterCurrency = "currency";

        /// <summary>Stand-in API: every event logged so far.</summary>
        public static readonly List<string> Events = new List<string>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string line = string.Join(" ", new[] { name }.Concat(parameters.Select(p => p.ToString())));
            lock (Events) Events.Add(line);
            Debug.Log("[Firebase] " + line);
        }
    }
}
