namespace Lanlezo.EtceteraSDK
{
    /// <summary>
    /// GameAnalytics event names, each sent as its words joined by '_' (AdQualityLoaded gives
    /// "Ad_Quality_Loaded", as "Ad_Click_Mediation" and "Ad_Failed" are written).
    /// </summary>
    public static class GameAnalyticsEventData
    {
        public enum EventName
        {
            AdQualityLoaded,
        }

        public static string GetPropertyValue(this EventName eventName)
        {
            return System.Text.RegularExpressions.Regex.Replace(eventName.ToString(), "(?<=[a-z])(?=[A-Z])", "_");
        }
    }
}
