// Stand-in for the Google Mobile Ads app-open ad (GoogleMobileAds.Api): a load answers after a moment with the ad (or a
// load error), logged; a shown ad closes after AdSeconds. Stand-in API: FailNextLoad, AdSeconds, Shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class LoadAdError { }

    public class AppOpenAd
    {
        public static bool FailNextLoad;
        public static float AdSeconds = 5f;
        public static int Shown;

        static AppOpenAd() => EngineLoop.Cleared += () => (FailNextLoad, AdSeconds, Shown) = (false, 5f, 0);

        public event Action OnAdFullScreenContentClosed;

        public static void Load(string adUnitId, AdRequest request, Action<AppOpenAd, LoadAdError> adLoadCallback)
        {
            bool fail = FailNextLoad;
            FailNextLoad = false;
            Debug.Log("[AppOpenAd] Load " + adUnitId);
            EngineLoop.After(1f, () => adLoadCallback(fail ? null : new AppOpenAd(), fail ? new LoadAdError() : null));
        }

        public void Show()
        {
            Shown++;
            EngineLoop.After(AdSeconds, () => OnAdFullScreenContentClosed?.Invoke());
        }
    }
}
