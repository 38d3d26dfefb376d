// Stand-in for AppLovin MAX's MaxSdkBase: the positions and the info types its calls and callbacks carry.
public class MaxSdkBase
{
    public enum BannerPosition { BottomCenter, BottomRight }

    public enum AdViewPosition { Centered }

    public enum ConsentFlowUserGeography { Unknown, Gdpr, Other }

    public class SdkConfiguration
    {
        public ConsentFlowUserGeography ConsentFlowUserGeography { get; internal set; }
    }

    public class AdInfo
    {
        public string NetworkName { get; internal set; } = "AppLovin";
        public string NetworkPlacement { get; internal set; } = "";
        public string CreativeIdentifier { get; internal set; } = "";
        /// <summary>
        /// Revenue stays 0 in this stub, unlike MAX, which reports each ad's revenue here.
        /// </summary>
        public double Revenue { get; internal set; }
        public string RevenuePrecision { get; internal set; } = "estimated";
    }

    public enum ErrorCode { Unspecified = -1, NoFill = 204 }

    public class ErrorInfo
    {
        public ErrorCode Code { get; internal set; } = ErrorCode.Unspecified;
        public string Message { get; internal set; } = "";
    }

    public class WaterfallInfo { }

    public class Reward { }
}
