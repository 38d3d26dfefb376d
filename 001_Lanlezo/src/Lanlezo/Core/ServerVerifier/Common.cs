namespace Lanlezo.Core.ServerVerifier
{
    /// <summary>
    /// The receipt check's settings. The endpoint, the app key and the default white list are kept encoded (Base64)
    /// and decoded only where they are used; none of them is a value of the shipped app.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The verification endpoint's URL, encoded; a setting, on this machine by default.
        /// </summary>
        public static string EndpointVerifier { get; set; } = "aHR0cDovLzEyNy4wLjAuMTo4NzkzL3ZlcmlmeQ==";

        /// <summary>
        /// The app key sent to the endpoint, encoded; none is set.
        /// </summary>
        public static string XSTAPPKEY { get; set; } = "";

        /// <summary>
        /// The remote config key of the bundle ids that skip the check, separated by ';'.
        /// </summary>
        public const string WhiteListForValidation = "WhiteListForValidation";

        /// <summary>
        /// The white list when the remote config has none, encoded; empty.
        /// </summary>
        public static string WhiteListForValidation_Default { get; set; } = "";
    }
}
