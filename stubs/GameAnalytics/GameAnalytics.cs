// Stand-in for the GameAnalytics SDK's GameAnalytics class and the enum the first commit lacks: keeps each event, logs it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAAdError { Unknown, Offline, NoFill, InternalError, InvalidRequest, UnableToPrecache }

    public static class GameAnalytics
    {
        private static readonly HashSet<string> Worlds = new HashSet<string>();
        private static readonly HashSet<string> Stages = new HashSet<string>();

        /// <summary>Stand-in API: every event sent so far, as "kind:fields".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void Initialize() => Record("initialize");

        /// <summary>Stand-in API: the remote configs the GameAnalytics server would deliver, as JSON; none by default.</summary>
        public static string RemoteConfigsJson { get; set; } = "";

        public static string GetRemoteConfigsContentAsJSON() => RemoteConfigsJson;

        public static void NewProgressionEvent(Enum status, string progression) => Record($"progression:{status}:{progression}");

        public static void NewProgressionEvent(Enum status, string progression, double score)
            => Record($"progression:{status}:{progression}:{score.ToString(CultureInfo.InvariantCulture)}");

        public static bool HasWorld(string id) => Worlds.Contains(id);
        public static void AddWorld(string id, string name) => Worlds.Add(id);
        public static bool HasStage(string id) => Stages.Contains(id);
        public static void AddStage(string id, string name) => Stages.Add(id);

        public static void NewDesignEvent(string eventId) => Record("design:" + eventId);

        public static void NewDesignEvent(string eventId, float value) => Record($"design:{eventId}:{value.ToString(CultureInfo.InvariantCulture)}");

        public static void NewResourceEvent(Enum flowType, string currency, float amount, string itemType, string itemId)
            => Record($"resource:{flowType}:{currency}:{amount.ToString(CultureInfo.InvariantCulture)}:{itemType}:{itemId}");

        internal static void Record(string line)
        {
            lock (Events) Events.Add(line);
            Debug.Log("[GameAnalytics] " + line);
        }
    }
}
