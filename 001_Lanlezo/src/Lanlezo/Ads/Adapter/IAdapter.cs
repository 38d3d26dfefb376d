/*
 * Declares the operations an ad network backend provides for banners, interstitials, rewarded
 * videos and MREC units. The show calls return nothing and report their outcome through a
 * callback.
 */
using Lanlezo.Ads;
using System;

namespace Lanlezo.Ads.Adapter
{
    public interface IAdapter
    {
        void OnApplicationPause(bool pauseStatus);
        void Init();
        void LoadBanner(AdManager.BannerPosiiton position);
        void HideBanner();
        void ShowBanner();
        void LoadInterstitial();
        /// <summary>
        /// Interstitial results arrive as a bool, while rewarded videos report an AdManager.Code.
        /// </summary>
        void ShowInterstitial(Action<bool> callback, string interstitialPlacement = "", bool waitUntilLoaded = true, float timeOut = 5f);
        void HideInterstitial();
        void CancelInterstitial();
        bool IsInterstitialReady();
        bool IsRewardedVideoReady();
        void ShowRewardedVideo(Action<AdManager.Code> callback, string placement = "", bool waitUntilLoaded = true, float timeOut = 5f);
        bool IsMRECReady();
        void ShowMREC();
        void HideMREC();
    }
}
