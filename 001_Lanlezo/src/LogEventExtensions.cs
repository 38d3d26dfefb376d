using Lanlezo.Core.AnalyticsV2;

/// <summary>
/// The game's own events, sent as custom analytics events by name.
/// </summary>
public static class LogEventExtensions
{
    public static void LogEvent(this UnityEngine.Object sender, string eventName)
    {
        AnalyticsSender.CustomEvent?.Send(eventName);
    }
}
