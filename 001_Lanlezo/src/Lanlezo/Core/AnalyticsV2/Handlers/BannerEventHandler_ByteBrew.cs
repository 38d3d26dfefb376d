/*
 * Forwards banner ad lifecycle callbacks to SC_Bytebrew, tagging each call with
 * AnalyticsSender.ADS_SDK_NAME, the ad type "banner" and the placement. Load starts the record,
 * Complete finishes it, and three failure callbacks report a code; the rest do nothing.
 */
using com.adjust.sdk;
using UnityEngine;
using Lanlezo.Util;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class BannerEventHandler_ByteBrew : IAdsEventHandler
    {
        #region [IAdsEventHandler]

        public void Click(string adUnitId)
        {
        }

        public void Complete(string placement)
        {
            SC_Bytebrew.OnAdFinished(AnalyticsSender.ADS_SDK_NAME, "banner", placement);
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
            // The failure code is errorInfo.ErrorFromType cast to int. FailedToLoad and
            // FailedToStart send the same call, so this call does not tell the three failure kinds
            // apart.
            SC_Bytebrew.OnAdFailed(AnalyticsSender.ADS_SDK_NAME, "banner", placement,
                (int) errorInfo.ErrorFromType);
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            SC_Bytebrew.OnAdFailed(AnalyticsSender.ADS_SDK_NAME, "banner", placement,
                (int) errorInfo.ErrorFromType);
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            SC_Bytebrew.OnAdFailed(AnalyticsSender.ADS_SDK_NAME, "banner", placement,
                (int) errorInfo.ErrorFromType);
        }

        public void Load(string placement)
        {
            // The banner record starts when a load is requested, not when the banner is shown,
            // because Loaded and Show send nothing.
            SC_Bytebrew.OnAdStart(AnalyticsSender.ADS_SDK_NAME, "banner", placement);
        }

        public void Loaded(string placement)
        {
        }

        public void Prompt(string placement)
        {
        }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
        }

        public void Show(string placement)
        {
        }

        public void Start(string placement)
        {
        }

        #endregion // IAdsEventHandler 구현 끝
    }
}
