using GameAnalyticsSDK;
using Lanlezo.Core.Logger;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public static class GameAnalyticHelper
    {
        /// <summary>
        /// Single entry point for ad error mapping. Callers cast the result to int and send it as
        /// the event amount.
        /// </summary>
        public static GAAdError GetAdError(ErrorInfo info)
        {
            return _GetAdError_FromMax(info);
        }
        
        /// <summary>
        /// MAX SDK에서 사용하는 오류 코드를 GA에서 사용하는 오류 코드로 변환 해줌
        /// </summary>
        private static GAAdError _GetAdError_FromMax(ErrorInfo info)
        {
            return GAAdError.Unknown;
        }
    }
}
