using Firebase.Analytics;
using Lanlezo.Core.AnalyticsV2;
using Parameter = Firebase.Analytics.Parameter;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Shared by the Firebase ad handlers. Success-path events pass isFirst, and failures pass
    /// ErrorInfo instead.
    /// </summary>
    public static class FirebaseHelper
    {
        public static void RevenuePaid(RevenuePaidInfo info)
        {
        }
        
        public static void SendEvent(EFirebaseEvent eventName, EFirebaseAction action, string placement,
            bool isFirst)
        {
            
        }

        public static void SendFailEvent(EFirebaseEvent eventName, EFirebaseAction action, string placement,
            ErrorInfo errorInfo)
        {

        }
    }
}
