namespace Lanlezo.Core.AnalyticsV2
{
    public static class DebugLogger
    {
        public static void Log(string className, string funcName, string log)
        {
            // The settings are checked first, so calls made before they are loaded are dropped.
            // Output goes out at warning level.
            if (AnalyticsSender.Settings != null && AnalyticsSender.Settings.UseLog)
            {
                UnityEngine.Debug.LogWarning($"[{className}:{funcName}] {log}");
            }
        }
    }
}
