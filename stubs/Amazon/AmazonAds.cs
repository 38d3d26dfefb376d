// Stand-in for Amazon Publisher Services (AmazonAds): a bid request answers after a moment with a response that holds
// no bids, or with an error. Stand-in API: FailNextLoad.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonAds
{
    public static bool FailNextLoad;

    static AmazonAds() => EngineLoop.Cleared += () => FailNextLoad = false;

    public enum AdType { Video, Interstitial, Display }

    public class AdSize
    {
        public static AdSize CreateVideoSize() => new AdSize();
        public static AdSize CreateInterstitialSize() => new AdSize();
    }

    public class AdSlot
    {
        internal Action<AdResponse> OnSuccess;
        internal Action<AdError> OnFailure;

        public AdSlot(string slotId, AdSize size, AdType type) { }

        public static AdSlot Create300x250() => new AdSlot(null, new AdSize(), AdType.Display);

        public void SetResponseCallback(Action<AdResponse> onSuccess, Action<AdError> onFailure) => (OnSuccess, OnFailure) = (onSuccess, onFailure);
    }

    public class AdRequest
    {
        internal readonly List<AdSlot> Slots = new List<AdSlot>();

        public void AddAdSlot(AdSlot slot) => Slots.Add(slot);
    }

    public class AdOptions
    {
        public int fetchTimeout;

        public AdOptions(object customTargeting) { }

        public static object CustomTargeting(byte orientation) => orientation;
    }

    public class AdResponse
    {
        /// <summary>
        /// Always empty here, as is GetAdResponse, so no bid data reaches a caller; a real Amazon
        /// response carries its bid's details.
        /// </summary>
        public Dictionary<string, string> GetExtraHints() => new Dictionary<string, string>();
        public string GetAdResponse() => "";
    }

    public class AdError { }

    public static AdRequest CreateAdRequest() => new AdRequest();

    public static void LoadAd(AdRequest request, Action<AdResponse> onSuccess, Action<AdError> onFailure)
    {
        bool fail = FailNextLoad;
        FailNextLoad = false;
        EngineLoop.After(1f, () =>
        {
            if (fail) onFailure?.Invoke(new AdError());
            else onSuccess?.Invoke(new AdResponse());
        });
    }

    /// <summary>Answers each slot of the request through the callbacks the slot was given.</summary>
    public static void LoadAd(AdRequest request, AdOptions options) => request.Slots.ForEach(s => LoadAd(request, s.OnSuccess, s.OnFailure));
}
