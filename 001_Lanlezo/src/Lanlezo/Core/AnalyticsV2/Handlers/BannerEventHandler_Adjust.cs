/*
 * Implements the Adjust banner ad callbacks as no-ops. Each of the twelve IAdsEventHandler members
 * has an empty body, so any call that reaches this handler reports nothing for banners.
 */
using Lanlezo.Util;
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// To make a banner event reach this path, fill in the matching method. The empty bodies never
    /// read their placement, ad unit or error arguments.
    /// </summary>
    public class BannerEventHandler_Adjust : IAdsEventHandler
    {
        #region [IAdsEventHandler]

        public void Click(string adUnitId)
        {
        }

        public void Complete(string placement)
        {
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
        }

        public void Load(string placement)
        {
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
