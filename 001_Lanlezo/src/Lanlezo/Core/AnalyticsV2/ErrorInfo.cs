/*
 * Immutable error record holding its source, a numeric code and a message, all fixed when the
 * constructor runs.
 */
namespace Lanlezo.Core.AnalyticsV2
{
    public readonly struct ErrorInfo
    {
        public readonly EErrorFromType ErrorFromType;
        public readonly int ErrorCode;
        public readonly string ErrorStr;

        public ErrorInfo(EErrorFromType errorFromType, int errorCode, string errorStr)
        {
            ErrorFromType = errorFromType;
            ErrorCode = errorCode;
            ErrorStr = errorStr;
        }
    }
}
