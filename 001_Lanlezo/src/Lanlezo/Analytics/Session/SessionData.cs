/*
 * Holds one session's saved state as strings, with typed properties that parse on each get and
 * format on each set. Nothing is cached, so a malformed string only fails when its property is
 * read.
 */
using System;
using System.Globalization;

namespace Lanlezo.Analytics.Session
{
    [Serializable]
    public class SessionData
    {
        public string sessionStartTime;
        public string elapsedTime;
        public int sessionCount;
        public string sessionId;
        public string todayPlayTime;
        public string totalPlayTime;
        public string currentDate;
        public string lastSessionEndTime;

        public DateTime SessionStartTimeDateTime
        {
            // The format must match every writer of this field, or ParseExact throws
            // FormatException. Every writer uses the invariant culture.
            get => DateTime.ParseExact(sessionStartTime, "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            set => sessionStartTime = value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        public TimeSpan ElapsedTimeSpan
        {
            // TimeSpan.ToString writes the constant format, which Parse reads back: 90.5 seconds
            // is "00:01:30.5000000" and 26 hours is "1.02:00:00".
            get => TimeSpan.Parse(elapsedTime);
            set => elapsedTime = value.ToString();
        }

        public Guid SessionIdGuid { get => Guid.Parse(sessionId); set => sessionId = value.ToString(); }

        public TimeSpan TodayPlayTimeSpan
        {
            get => TimeSpan.Parse(todayPlayTime);
            set => todayPlayTime = value.ToString();
        }

        public TimeSpan TotalPlayTimeSpan
        {
            get => TimeSpan.Parse(totalPlayTime);
            set => totalPlayTime = value.ToString();
        }

        public DateTime LastSessionEndTimeDateTime
        {
            // lastSessionEndTime is null in the first-run default record, so this getter throws
            // until a save has stamped it.
            get => DateTime.ParseExact(lastSessionEndTime, "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            set => lastSessionEndTime = value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
    }
}
