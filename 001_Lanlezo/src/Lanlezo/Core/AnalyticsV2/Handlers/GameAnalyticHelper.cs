/*
 * Converts the error info of a failed ad into the GAAdError sent to GameAnalytics. Only MaxSdk
 * errors are read, and four of their codes map to named errors.
 */
using GameAnalyticsSDK;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public static class GameAnalyticHelper
    {
        public static GAAdError GetAdError(ErrorInfo info)
        {
            return _GetAdError_FromMax(info);
        }
        
        /// <summary>
        /// MAX SDK에서 사용하는 오류 코드를 GA에서 사용하는 오류 코드로 변환 해줌
        /// </summary>
        private static GAAdError _GetAdError_FromMax(ErrorInfo info)
        {
            // Errors from any other source are reported as Unknown, whatever their code.
            if (info.ErrorFromType != EErrorFromType.MaxSdk)
                return GAAdError.Unknown;

            switch (info.ErrorCode)
            {
                case 204: return GAAdError.NoFill;          // NO_FILL
                case -1000: return GAAdError.Offline;       // NO_NETWORK
                case -5201: return GAAdError.InvalidRequest; // INVALID_AD_UNIT_ID
                case -5001: return GAAdError.InternalError; // AD_LOAD_FAILED
                // Any other MaxSdk code is also Unknown.
                default: return GAAdError.Unknown;
            }
        }
    }
}
