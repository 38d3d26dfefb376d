/*
 * Reads and writes the single "session_data" record through SoapUtils. LoadSessionData returns it,
 * creating a first-run default, and SaveSessionData copies a live SessionData into it and stamps
 * the end time. TimeTracker calls the save about once a second, so the stored end time follows
 * play closely.
 */
using System;
using System.Globalization;
using System.IO;
using Obvious.Soap;

namespace Lanlezo.Analytics.Session
{
    public static class SessionFileManager
    {
        private static readonly string FilePath = Path.Combine(SoapUtils.SaveFolderPath, "session_data.json");

        public static SessionData LoadSessionData()
        {
            // On first run this default is stored: count 0, zero durations, the start time and date
            // set to the current UTC time, and no end time, so the first run starts session 1.
            return SoapUtils.GetOrCreateSaveData("session_data", new SessionData
            {
                sessionId = Guid.NewGuid().ToString(),
                sessionStartTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                sessionCount = 0,
                elapsedTime = TimeSpan.Zero.ToString(),
                todayPlayTime = TimeSpan.Zero.ToString(),
                totalPlayTime = TimeSpan.Zero.ToString(),
                currentDate = DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            });
        }

        public static void SaveSessionData(SessionData sessionData, TimeSpan sessionDuration)
        {
            // Every field of this default is overwritten below, so its values don't change what
            // gets stored.
            var data =
                SoapUtils.GetOrCreateSaveData(
                    "session_data",
                    new SessionData
                    {
                        sessionId = Guid.NewGuid().ToString(),
                        sessionStartTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                        sessionCount = 0,
                        elapsedTime = TimeSpan.Zero.ToString(),
                        todayPlayTime = TimeSpan.Zero.ToString(),
                        totalPlayTime = TimeSpan.Zero.ToString(),
                        currentDate = DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        lastSessionEndTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                    });
            // Going through the properties reparses and reformats. A sessionStartTime not in the
            // exact format throws here before anything is written, and elapsedTime and
            // totalPlayTime come out in TimeSpan's constant format.
            data.sessionStartTime = sessionData.SessionStartTimeDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            data.sessionId = sessionData.sessionId;
            data.sessionCount = sessionData.sessionCount;
            data.elapsedTime = sessionData.ElapsedTimeSpan.ToString();
            // Today's time comes from the argument, not the object; both callers pass the object's
            // own todayPlayTime.
            data.todayPlayTime = sessionDuration.ToString();
            data.totalPlayTime = sessionData.TotalPlayTimeSpan.ToString();
            data.currentDate = sessionData.currentDate;
            // Stamped with the current time on every save, so while the tracker runs it lags real
            // time by about a second. ShouldStartNewSession measures the timeout from it.
            data.lastSessionEndTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            SoapUtils.SetSaveData("session_data", data);
        }
    }
}
