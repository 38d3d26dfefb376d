using System;
using System.Globalization;
using Lanlezo.Util;

namespace Lanlezo.Analytics.Session
{
    /// <summary>
    /// Static facade over one instance. Initialize must run before any getter, Pause, Resume or
    /// Quit, otherwise _instance is null.
    /// </summary>
    public class SessionTimeTracker
    {
        private static SessionTimeTracker _instance;
        private static readonly object LockObj = new object();
        private SessionData _sessionData;
        private TimeTracker _timeTracker;

        public static void Initialize()
        {
            _instance = new SessionTimeTracker();
            var loadedData = SessionFileManager.LoadSessionData();
            var currentTime = DateTime.UtcNow;

            // A new session gets a fresh id, a higher count and zero elapsed time. Total play time
            // carries over, and today's too unless the day has changed.
            if (TimeTracker.ShouldStartNewSession(loadedData, currentTime))
            {
                if (loadedData.currentDate != currentTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))
                {
                    loadedData.todayPlayTime = TimeSpan.Zero.ToString();
                }

                loadedData.sessionId = Guid.NewGuid().ToString();
                loadedData.sessionStartTime = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                loadedData.sessionCount++;
                loadedData.elapsedTime = TimeSpan.Zero.ToString();
                loadedData.currentDate = currentTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else
            {
                // A continued session keeps its id, and its start is moved to the previous end
                // time, read in the invariant culture it is saved in (or, for a record saved
                // before that, in the current one), not with the exact format.
                var lastEnd = DateTime.TryParse(loadedData.lastSessionEndTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out var savedEnd)
                    ? savedEnd : DateTime.Parse(loadedData.lastSessionEndTime);
                loadedData.sessionStartTime = lastEnd.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }

            _instance._sessionData = loadedData;
            _instance._timeTracker = new TimeTracker(_instance._sessionData);

            // The first session (count 1) resumes its tracker.
            if (loadedData.sessionCount == 1)
            {
                _instance._timeTracker.Resume();
            }

            // Saving stores today's play time as it stands and stamps the end time with the
            // current time.
            SessionFileManager.SaveSessionData(_instance._sessionData, _instance._sessionData.TodayPlayTimeSpan);
            ObvLog.Log(nameof(SessionTimeTracker), $"Session Initialized: {_instance._sessionData.sessionId}");
        }

        public static int GetSessionCount()
        {
            return _instance._sessionData.sessionCount;
        }

        public static double GetTotalPlayTimeSeconds()
        {
            return _instance._sessionData.TotalPlayTimeSpan.TotalSeconds;
        }

        public static DateTime GetSessionStartTimeDateTime()
        {
            return _instance._sessionData.SessionStartTimeDateTime;
        }

        public static double GetElapsedTimeSeconds()
        {
            return _instance._sessionData.ElapsedTimeSpan.TotalSeconds;
        }

        public static double GetTodayPlayTimeSeconds()
        {
            return _instance._sessionData.TodayPlayTimeSpan.TotalSeconds;
        }

        public static void Pause()
        {
            _instance._timeTracker.Pause();
        }

        public static void Resume()
        {
            _instance._timeTracker.Resume();
        }

        public static void Quit()
        {
            _instance._timeTracker.Stop();
        }
    }
}
