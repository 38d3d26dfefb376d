// Stand-in for AppLovin MAX's MaxSdkCallbacks: the SDK's start event and the events of each ad format, which the MaxSdk
// stand-in raises. They are delegate fields here (callers only add handlers); a new process clears them.
using System;
using UnityEngine;

public static class MaxSdkCallbacks
{
    /// <summary>The events of one ad format; each format raises the ones it has.</summary>
    public class AdEvents
    {
        public Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent, OnAdDisplayedEvent, OnAdClickedEvent, OnAdClosedEvent,
            OnAdRevenuePaidEvent, OnAdExpandedEvent, OnAdCollapsedEvent;
        public Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;
    }

    public static Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;
    public static AdEvents Interstitial, Rewarded, Banner, MRec;

    static MaxSdkCallbacks()
    {
        Clear();
        EngineLoop.Cleared += Clear;
    }

    private static void Clear()
    {
        OnSdkInitializedEvent = null;
        (Interstitial, Rewarded, Banner, MRec) = (new AdEvents(), new AdEvents(), new AdEvents(), new AdEvents());
    }
}
