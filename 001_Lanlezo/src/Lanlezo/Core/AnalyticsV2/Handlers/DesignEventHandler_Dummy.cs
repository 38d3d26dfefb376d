namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// DesignEventHandler
    /// SendEvent(string eventName, float eventValue=default)
    /// SendEvent(string category, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory, string eventName, float eventValue=default)
    /// SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue=default)
    /// </summary>
    public class DesignEventHandler_Dummy : IDesignEventHandler
    {
        /// <summary>
        /// Every overload is empty, so design events routed through this handler go nowhere. It
        /// stands in for a real handler when design tracking is off.
        /// </summary>
        public void SendEvent(string eventName)
        {

        }

        public void SendEvent(string eventName, float eventValue)
        {

        }

        public void SendEvent(string category, string eventName)
        {

        }

        public void SendEvent(string category, string eventName, float eventValue)
        {

        }

        public void SendEvent(string mainCategory, string subCategory, string eventName)
        {

        }

        public void SendEvent(string mainCategory, string subCategory, string eventName, float eventValue)
        {

        }

        public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName)
        {

        }

        /// <summary>
        /// The overload set has to match IDesignEventHandler; an overload added to the interface
        /// must be added here too.
        /// </summary>
        public void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue)
        {

        }
    }
}
