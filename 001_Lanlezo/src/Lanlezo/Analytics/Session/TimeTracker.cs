/*
 * Counts play time for one session. The constructor starts a background loop that, about once a
 * second, adds the wall-clock time since its last tick to the elapsed, today and total durations
 * in the SessionData it shares with SessionTimeTracker, then saves the record. Pause and Resume
 * only flip a flag the loop reads, and Stop ends the loop after its current sleep.
 * ShouldStartNewSession decides from a saved record whether a launch continues the old session.
 */
using System;
using System.Globalization;
using System.Threading;
using Obvious.Soap;
using Lanlezo.Util;

namespace Lanlezo.Analytics.Session
{
    public partial class TimeTracker
    {
        private readonly SessionData _sessionData;
        private bool _isRunning;
        private readonly Thread _trackingThread;
        private DateTime _lastCheckedTime;
        private bool _isPaused;

        private const int SessionTimeoutMinutes = 5;

        /// <summary>
        /// Starts counting at once, on a background thread that adds the time played to the
        /// session data and saves it every second until Stop.
        /// </summary>
        public TimeTracker(SessionData sessionData)
        {
            _sessionData = sessionData;
            _lastCheckedTime = DateTime.UtcNow;
            _isRunning = true;
            _trackingThread = new Thread(TrackSessionTime) { IsBackground = true };
            _trackingThread.Start();
        }

        public void Pause()
        {
            ObvLog.Log(nameof(SessionTimeTracker), $"Pause Session: {_sessionData.sessionId}");
            _isPaused = true;
        }

        public void Resume()
        {
            ObvLog.Log(nameof(SessionTimeTracker), $"Resume Session: {_sessionData.sessionId}");
            _isPaused = false;
        }

        public void Stop()
        {
            _isRunning = false;
            ObvLog.Log(nameof(SessionTimeTracker), $"Stop Session Time Tracker: {_sessionData.sessionId}");
        }

        private void TrackSessionTime()
        {
            while (_isRunning)
            {
                if (_isPaused)
                {
                    // While paused, the baseline keeps moving to now, so after Resume the first
                    // delta covers at most about 50 ms and the paused time is not added.
                    _lastCheckedTime = DateTime.UtcNow;
                    Thread.Sleep(50);
                    continue;
                }

                var currentTime = DateTime.UtcNow;
                // Example: ticks at 12:00:00.000 and 12:00:01.004 add 1.004 s to all three
                // durations.
                var deltaTime = currentTime - _lastCheckedTime;
                _lastCheckedTime = currentTime;

                _sessionData.elapsedTime = (TimeSpan.Parse(_sessionData.elapsedTime) + deltaTime).ToString();
                _sessionData.todayPlayTime = (TimeSpan.Parse(_sessionData.todayPlayTime) + deltaTime).ToString();
                _sessionData.totalPlayTime = (TimeSpan.Parse(_sessionData.totalPlayTime) + deltaTime).ToString();
                SessionFileManager.SaveSessionData(_sessionData, TimeSpan.Parse(_sessionData.todayPlayTime));

                Thread.Sleep(1000);
            }
        }

        public static bool ShouldStartNewSession(SessionData sessionData, DateTime currentTime)
        {
            var lastSessionEndTimeValue = sessionData.lastSessionEndTime;
            if (string.IsNullOrEmpty(lastSessionEndTimeValue))
            {
                // The first-run default has no end time, so the first launch starts a new session.
                return true;
            }

            // Saved in the invariant culture; a record saved before that is read in the current one.
            var lastSessionEndTime = DateTime.Parse(
                (DateTime.TryParse(lastSessionEndTimeValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var savedEnd)
                    ? savedEnd : DateTime.Parse(lastSessionEndTimeValue))
                .ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            bool isNewDay = sessionData.currentDate != currentTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // The saved end time and the current time are both UTC clock values, compared
            // directly. With the 5-minute limit: a last end of 10:00:00 and a current time of
            // 10:04:30 give 4.5 minutes, and the session continues; 10:05:30 gives 5.5 minutes,
            // and a new session starts, as it does for any launch on a later date.
            bool sessionTimeout = (currentTime - lastSessionEndTime).TotalMinutes > SessionTimeoutMinutes;

            return isNewDay || sessionTimeout;
        }
    }
}
