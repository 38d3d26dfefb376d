/*
 * Contract for an app-open ad: load it, then show it only when one is available.
 */
using UnityEngine;

namespace Lanlezo.Ads.AppOpenAdapter
{
    public interface IAppOpenAdapter
    {
        public bool IsAdAvailable { get; }
        public bool IsShowingAd { get; }
        public void LoadAd();
        public void ShowAdIfAvailable();
    }
}
