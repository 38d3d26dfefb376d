// Stand-in for AppLovin MAX's MaxSdk: a load answers after LoadSeconds with loaded (or load failed); a full-screen show
// answers with displayed and revenue paid, then after AdSeconds with received reward (rewarded ads) and closed, or with display failed
// when the ad isn't loaded; it logs each full-screen ad displayed and closed. Banner and MREC views are created (which loads them), shown and hidden.
// Stand-in API: LoadSeconds, AdSeconds, FailNextLoad, FailNextShow, CloseNextEarly (the user closes the next full-screen
// ad before its reward), Calls (every call by name), OnScreen ("Banner", "MRec", "Interstitial", "Rewarded"), HasUserConsent,
// TapAd (the user taps the full-screen ad on screen: clicked).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MaxSdk : MaxSdkBase
{
    public static float LoadSeconds = 1f, AdSeconds = 5f;
    public static bool FailNextLoad, FailNextShow, CloseNextEarly;
    public static readonly List<string> Calls = new List<string>();
    public static readonly HashSet<string> OnScreen = new HashSet<string>();
    public static bool HasUserConsent { get; private set; }
    private static readonly HashSet<string> Ready = new HashSet<string>();
    private static System.Action _tapAd;

    static MaxSdk() => EngineLoop.Cleared += Reset;

    private static void Reset()
    {
        (LoadSeconds, AdSeconds) = (1f, 5f);
        FailNextLoad = FailNextShow = CloseNextEarly = HasUserConsent = false;
        Calls.Clear();
        OnScreen.Clear();
        _tapAd = null;
        Ready.Clear();
    }

    public static void SetHasUserConsent(bool hasUserConsent)
    {
        Calls.Add(nameof(SetHasUserConsent));
        HasUserConsent = hasUserConsent;
    }

    public static void InitializeSdk()
    {
        Calls.Add(nameof(InitializeSdk));
        EngineLoop.After(0f, () => MaxSdkCallbacks.OnSdkInitializedEvent?.Invoke(new SdkConfiguration()));
    }

    public static void SetMediationProvider(string mediationProvider) => Calls.Add(nameof(SetMediationProvider));
    /// <summary>
    /// These only record the call, so the parameters never reach a later load or callback here,
    /// whereas MAX attaches them to that ad unit's requests.
    /// </summary>
    public static void SetInterstitialExtraParameter(string adUnitId, string key, string value) => Calls.Add(nameof(SetInterstitialExtraParameter));
    public static void SetRewardedExtraParameter(string adUnitId, string key, string value) => Calls.Add(nameof(SetRewardedExtraParameter));
    public static void SetBannerExtraParameter(string adUnitId, string key, string value) => Calls.Add(nameof(SetBannerExtraParameter));

    public static void LoadInterstitial(string adUnitId) => Load(MaxSdkCallbacks.Interstitial, "Interstitial", adUnitId);
    public static bool IsInterstitialReady(string adUnitId) => Ready.Contains("Interstitial" + adUnitId);
    public static void ShowInterstitial(string adUnitId) => Show(MaxSdkCallbacks.Interstitial, "Interstitial", adUnitId);

    public static void LoadRewardedAd(string adUnitId) => Load(MaxSdkCallbacks.Rewarded, "Rewarded", adUnitId);
    public static bool IsRewardedAdReady(string adUnitId) => Ready.Contains("Rewarded" + adUnitId);
    public static void ShowRewardedAd(string adUnitId) => Show(MaxSdkCallbacks.Rewarded, "Rewarded", adUnitId);

    /// <summary>
    /// A created banner loads once here and never again, whereas MAX refreshes a banner by itself,
    /// firing loaded again, until StopBannerAutoRefresh is called.
    /// </summary>
    public static void CreateBanner(string adUnitId, BannerPosition bannerPosition) => Load(MaxSdkCallbacks.Banner, "Banner", adUnitId);
    public static void LoadBanner(string adUnitId) => Load(MaxSdkCallbacks.Banner, "Banner", adUnitId);
    public static void StopBannerAutoRefresh(string adUnitId) => Calls.Add(nameof(StopBannerAutoRefresh));
    public static void ShowBanner(string adUnitId) => View("Banner", true);
    public static void HideBanner(string adUnitId) => View("Banner", false);

    public static void CreateMRec(string adUnitId, AdViewPosition mrecPosition) => Load(MaxSdkCallbacks.MRec, "MRec", adUnitId);
    public static void ShowMRec(string adUnitId) => View("MRec", true);
    public static void HideMRec(string adUnitId) => View("MRec", false);

    private static void Load(MaxSdkCallbacks.AdEvents events, string format, string adUnitId, [CallerMemberName] string call = "")
    {
        Calls.Add(call);
        bool fail = FailNextLoad;
        FailNextLoad = false;
        EngineLoop.After(LoadSeconds, () =>
        {
            if (fail)
            {
                events.OnAdLoadFailedEvent?.Invoke(adUnitId, new ErrorInfo { Code = ErrorCode.NoFill, Message = "No Fill" });
                return;
            }
            Ready.Add(format + adUnitId);
            events.OnAdLoadedEvent?.Invoke(adUnitId, new AdInfo());
        });
    }

    private static void Show(MaxSdkCallbacks.AdEvents events, string format, string adUnitId, [CallerMemberName] string call = "")
    {
        Calls.Add(call);
        if (FailNextShow || !Ready.Remove(format + adUnitId))
        {
            FailNextShow = false;
            EngineLoop.After(0f, () => events.OnAdDisplayFailedEvent?.Invoke(adUnitId, new ErrorInfo(), new AdInfo()));
            return;
        }
        bool early = CloseNextEarly;
        CloseNextEarly = false;
        OnScreen.Add(format);
        _tapAd = () => events.OnAdClickedEvent?.Invoke(adUnitId, new AdInfo());
        Debug.Log($"[MAX] {format} ad displayed at t={Time.time.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)} s");
        EngineLoop.After(0f, () =>
        {
            events.OnAdDisplayedEvent?.Invoke(adUnitId, new AdInfo());
            events.OnAdRevenuePaidEvent?.Invoke(adUnitId, new AdInfo());
        });
        EngineLoop.After(early ? AdSeconds / 2f : AdSeconds, () =>
        {
            OnScreen.Remove(format);
            _tapAd = null;
            Debug.Log($"[MAX] {format} ad closed" + (early ? " early" : "") + $" at t={Time.time.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)} s");
            if (!early) events.OnAdReceivedRewardEvent?.Invoke(adUnitId, new Reward(), new AdInfo());
            events.OnAdClosedEvent?.Invoke(adUnitId, new AdInfo());
        });
    }

    public static void TapAd() => _tapAd?.Invoke();

    private static void View(string format, bool show, [CallerMemberName] string call = "")
    {
        Calls.Add(call);
        if (show) OnScreen.Add(format);
        else OnScreen.Remove(format);
    }
}
