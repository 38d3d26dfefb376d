using Firebase.Analytics;
using Lanlezo.Analytics.DeviceInfo;
using Lanlezo.Analytics.Session;
using Lanlezo.Core.AnalyticsV2;

namespace Lanlezo.Core
{
    /// <summary>
    /// App's analytics start: the AnalyticsV2 layer, session time, device and install info, and
    /// the session events App logs to Firebase.
    /// </summary>
    public static class FireBaseAnalytic
    {
        public static void Initialize()
        {
            AnalyticsSender.Init();
            SessionTimeTracker.Initialize();
            DeviceInfoManager.Initialize(null);
            DeviceInstallationInfo.RecordAccessDate();
        }

        /// <summary>
        /// Logged at start and on each resume; nothing before Initialize.
        /// </summary>
        public static void LogEvent_SessionStart()
        {
            if (!AnalyticsSender.IsInited)
                return;

            FirebaseAnalytics.LogEvent("session_start",
                new Parameter("session_count", SessionTimeTracker.GetSessionCount()),
                new Parameter("active_days", DeviceInstallationInfo.GetActiveDaysCount()));
        }

        public static void LogEvent_PlayTimeChanged()
        {
            if (!AnalyticsSender.IsInited)
                return;

            FirebaseAnalytics.LogEvent("play_time",
                new Parameter("today_seconds", SessionTimeTracker.GetTodayPlayTimeSeconds()),
                new Parameter("total_seconds", SessionTimeTracker.GetTotalPlayTimeSeconds()));
        }
    }
}
