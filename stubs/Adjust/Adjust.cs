// Stand-in for the Adjust SDK (com.adjust.sdk; the first commit holds its enums and purchase classes): keeps each tracked event, logs it; an event without a token is reported missing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public readonly string EventToken;
        public Dictionary<string, string> CallbackParameters = new Dictionary<string, string>();

        public AdjustEvent(string eventToken) => EventToken = eventToken;

        public void setCallbackParameters(Dictionary<string, string> parameters) => CallbackParameters = parameters;
    }

    public class AdjustAttribution { }

    public class AdjustConfig
    {
        public readonly string AppToken;
        public readonly Enum Environment;
        public Action<AdjustAttribution> AttributionChanged;

        public AdjustConfig(string appToken, Enum environment) { AppToken = appToken; Environment = environment; }

        public void setAttributionChangedDelegate(Action<AdjustAttribution> callback) => AttributionChanged = callback;
    }

    public static class Adjust
    {
        /// <summary>Stand-in API: every tracked event so far, as "token key=value ...".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void start(AdjustConfig config) => Debug.Log($"[Adjust] start {config.AppToken} {config.Environment}");

        /// <summary>An event without a token is not tracked: it is reported as missing, as the SDK does.</summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (string.IsNullOrEmpty(adjustEvent.EventToken))
            {
                Debug.LogError("[Adjust] Missing event token");
                return;
            }
            string line = string.Join(" ", new[] { adjustEvent.EventToken }.Concat(adjustEvent.CallbackParameters.Select(p => p.Key + "=" + p.Value)));
            lock (Events) Events.Add(line);
            Debug.Log("[Adjust] " + line);
        }
    }
}
