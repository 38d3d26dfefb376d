using System.Collections.Generic;
using UnityEngine;

#if UNITY_INCLUDE_GAMEANALYTICS
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
#endif

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class RewardedEventHandler_GameAnalytics : IAdsEventHandler, IEventHandler
    {
        private HashSet<string> _adIdSet = new HashSet<string>();

        public void Click(string adUnitId)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnClickRewardedAd(adUnitId);
#endif
            }
            catch 
            {
            }
        }

        public void Complete(string placement)
        {
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnNoRewardedAd(errorInfo.ErrorCode.ToString(), errorInfo.ErrorFromType.ToString(), errorInfo.ErrorStr);
#endif
            }
            catch 
            {
            }
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnNoRewardedAd(errorInfo.ErrorCode.ToString(), errorInfo.ErrorFromType.ToString(), errorInfo.ErrorStr);
#endif
            }
            catch 
            {
            }
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnNoRewardedAd(errorInfo.ErrorCode.ToString(), errorInfo.ErrorFromType.ToString(), errorInfo.ErrorStr);
#endif
            }
            catch 
            {
            }
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnNoRewardedAd(errorInfo.ErrorCode.ToString(), errorInfo.ErrorFromType.ToString(), errorInfo.ErrorStr);
#endif
            }
            catch 
            {
            }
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
            if (info.IsValid())
            {
            }
            else
            {
                this._adIdSet.Add(info.NetworkName + ": " + info.AdUnitId);
            }
        }

        public void Show(string placement)
        {
        }

        public void Start(string placement)
        {
            try
            {
#if UNITY_INCLUDE_GAMEANALYTICS
                SCEventHandler.OnStartRewardedAd(placement);
#endif
            }
            catch
            {
            }
        }
    }
}
