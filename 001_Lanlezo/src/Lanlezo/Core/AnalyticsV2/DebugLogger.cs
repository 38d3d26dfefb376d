namespace Lanlezo.Core.AnalyticsV2
{
    public static class DebugLogger
    {
        public static void Log(string className, string funcName, string log)
        {
            // HasInstance is checked first, so calls made before an instance exists are dropped.
            // Output goes out at warning level.
            if (AnalyticsV2.HasInstance && AnalyticsV2.Instance.useLog)
            {
                UnityEngine.Debug.LogWarning($"[{className}:{funcName}] {log}");
            }
        }
    }
}
