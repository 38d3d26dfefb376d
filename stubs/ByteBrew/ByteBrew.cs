// Stand-in for the ByteBrew SDK's ByteBrew class (the first commit holds its structs): keeps each event, logs it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ByteBrewSDK
{
    /// <summary>Numbered as EFunnelCategory, which its callers cast into it.</summary>
    public enum FunnelEventMethod { Tutorial, Normal }

    public static class ByteBrew
    {
        /// <summary>Stand-in API: every event sent so far, as "name key=value ...".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void NewCustomEvent(string eventName, Dictionary<string, string> parameters)
            => Record(string.Join(" ", new[] { eventName }.Concat(parameters.Select(p => p.Key + "=" + p.Value))));

        public static void NewFunnelEvent(FunnelEventMethod method, string action, string eventLog, Dictionary<string, string> parameters)
            => Record($"funnel:{method}:{action}:{eventLog}");

        public static void NewProgressionEvent(System.Enum type, string worldType, int worldId, string stageType, int stageId)
            => Record($"progression:{type}:{worldType}{worldId}:{stageType}{stageId}");

        public static void NewProgressionEvent(System.Enum type, string worldType, int worldId, string stageType, int stageId, int score)
            => Record($"progression:{type}:{worldType}{worldId}:{stageType}{stageId}:{score}");

        private static void Record(string line)
        {
            lock (Events) Events.Add(line);
            Debug.Log("[ByteBrew] " + line);
        }
    }
}
