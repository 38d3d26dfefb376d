namespace Lanlezo.Core
{
    /// <summary>
    /// Settings for the events the app sends through the Firebase SDK itself.
    /// </summary>
    public static class CustomFirebase
    {
        public static bool LogEvent_FB_SDK { get; set; } = true;

        /// <summary>
        /// The events a client asks for beyond the publisher's own; off unless set.
        /// </summary>
        public static bool ClientSpecificEvents { get; set; }

        public static bool CanLogClientSpecificEvents() => ClientSpecificEvents;
    }
}
