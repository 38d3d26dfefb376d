/*
 * Keeps one Google Mobile Ads app-open ad at a time. LoadAd asks for an ad unless a request is
 * already running or an ad is held, then either stores the ad or reports the failure to analytics.
 * ShowAdIfAvailable shows the held ad once. Its close handler then reports completion, clears the
 * ad and calls LoadAd again, so loading and showing take turns.
 */
using GoogleMobileAds.Api;
using Lanlezo.BuildTools;
using Lanlezo.Core.AnalyticsV2;
using UnityEngine;

namespace Lanlezo.Ads.AppOpenAdapter
{
    /// <summary>
    /// App-open ads from Google Mobile Ads: one ad is kept loaded, shown once, and the next is loaded when it closes.
    /// </summary>
    public class AdmobAdapter : IAppOpenAdapter
    {
        private static string AD_UNIT_ID => BuildSetting.APPOPEN_AD_ID;

        private AppOpenAd _appOpenAd;
        private bool _isLoading;

        public bool IsAdAvailable => _appOpenAd != null;
        public bool IsShowingAd { get; private set; }

        public void LoadAd()
        {
            // Returns early while a request is pending or an ad is held, so at most one load
            // request runs at a time.
            if (_isLoading || IsAdAvailable)
            {
                return;
            }

            _isLoading = true;
            AppOpenAd.Load(AD_UNIT_ID, new AdRequest(), (ad, error) =>
            {
                _isLoading = false;
                if (error != null)
                {
                    Debug.Log("AppOpenAd failed to load");
                    AnalyticsSender.AdsAppOpen?.FailedToLoad(AD_UNIT_ID, EErrorFromType.Admob, 0);
                    return;
                }
                _appOpenAd = ad;
                AnalyticsSender.AdsAppOpen?.Loaded(AD_UNIT_ID);
            });
        }

        public void ShowAdIfAvailable()
        {
            if (IsShowingAd || IsAdAvailable == false)
            {
                return;
            }

            IsShowingAd = true;
            // The handler drops the shown ad before calling LoadAd, because LoadAd returns early
            // while an ad is still held.
            _appOpenAd.OnAdFullScreenContentClosed += () =>
            {
                AnalyticsSender.AdsAppOpen?.Complete(AD_UNIT_ID);
                IsShowingAd = false;
                _appOpenAd = null;
                LoadAd();
            };
            _appOpenAd.Show();
            AnalyticsSender.AdsAppOpen?.Show(AD_UNIT_ID);
        }
    }
}
