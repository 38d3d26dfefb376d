/*
 * Implements IAppOpenAdapter with no behaviour: both flags are never assigned and so read false,
 * and loading and showing return at once.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace Lanlezo.Ads.AppOpenAdapter
{
    public class EditorAdapter : IAppOpenAdapter
    {
        public bool IsAdAvailable { get; }
        public bool IsShowingAd { get; }
        public void LoadAd()
        {

        }

        public void ShowAdIfAvailable()
        {

        }
    }
}
