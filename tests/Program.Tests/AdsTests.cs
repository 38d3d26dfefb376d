/*
 * Drives the whole game from its first scene under a simulated clock and checks the ad layer from
 * outside: consent gating, rewarded video, interstitials, banner and MREC, app-open ads, and the
 * in-game ad zone and pop-ups. Every test begins with StartAds or StartGame, so the first ads are
 * already loaded. It then alternates calls with EngineLoop.Run and asserts on what the stubbed
 * SDKs recorded: MaxSdk.Calls, MaxSdk.OnScreen, the Adjust and Firebase event lists, and the
 * player's Money. Flags such as FailNextLoad, CloseNextEarly and FailNextShow are set right before
 * the call they should change, so the order of steps inside each test matters.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using GoogleMobileAds.Ump.Api;
using Lanlezo.Ads;
using Lanlezo.Core;
using Lanlezo.Core.AnalyticsV2;
using com.adjust.sdk;
using Firebase.Analytics;
using Lanlezo.LaunchOps.Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using Xunit;

public class AdsTests : EngineTest
{
    /// <summary>Starts the app: App runs consent first, then the ads; waits until the first ads are loaded.</summary>
    private static void StartAds()
    {
        SceneManager.LoadScene(0);
        // The later asserts expect loaded ads with no further waiting, so three simulated seconds
        // must cover consent plus the first round of loads.
        EngineLoop.Run(3f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ConsentFormShowsWhenRequiredAndAdsAreRequestedOnlyWithConsent(bool userConsents)
    {
        // Both data rows see the form exactly once. Only the consenting row lets UMPHelper open ad
        // requests; with consent refused there is no LoadRewardedAd call, so every readiness flag
        // below stays false.
        ConsentInformation.Required = true;
        ConsentForm.UserConsents = userConsents;

        StartAds();
        Assert.False(App.IsWaitingUMPProc);
        Assert.Equal(1, ConsentForm.Shown);
        Assert.Equal(userConsents, UMPHelper.CanRequestAds);
        Assert.Equal(userConsents, MaxSdk.Calls.Contains("LoadRewardedAd"));
        Assert.Equal(userConsents, MaxSdk.HasUserConsent);
        Assert.Equal(userConsents, AdsHelper.RewardedVideo.IsAdReady);
        Assert.Equal(userConsents, AppOpenAdManager.Instance.IsAdAvailable);
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenTheRewardWasReceived()
    {
        StartAds();
        var results = new List<bool>();
        // Two requests are made without a Run between them. The expected list after both runs is
        // false then true: the ER request is answered false while Reception is still playing, and
        // Reception reports its reward once the ad completes.
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.Reception, results.Add);
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.ER, results.Add); // asked while one shows
        EngineLoop.Run(1f);
        // One second in, the rewarded-video analytics entry is no longer loaded, which shows that
        // the first Show went through the analytics sender.
        Assert.False(AnalyticsSender.AdsRewardedVideoEvent.IsLoaded(out _)); // the show reached the analytics
        EngineLoop.Run(6f);
        Assert.Equal(new[] { false, true }, results);
        Assert.True(AdsHelper.RewardedVideo.IsAdReady); // the next one is loaded

        // Trace of the next three requests: Room1 is closed early and gets false. The reload after
        // it fails, so Room2 finds no ad and gets false without reaching the SDK. Room3 reaches
        // the SDK but the show fails, so it also gets false.
        MaxSdk.CloseNextEarly = true;
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.Room1, results.Add);
        MaxSdk.FailNextLoad = true; // the reload after it fails
        EngineLoop.Run(4f);
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.Room2, results.Add); // not loaded
        EngineLoop.Run(2f);
        MaxSdk.FailNextShow = true;
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.Room3, results.Add);
        EngineLoop.Run(2f);

        Assert.Equal(new[] { false, true, false, false, false }, results);
        Assert.True(AnalyticsSender.AdsRewardedVideoEvent.IsLoaded(out _));
        // Three SDK shows are counted: Reception, Room1 and Room3. The ER request was answered
        // while another ad was playing, and Room2 had nothing loaded, so neither reached the SDK.
        Assert.Equal(3, MaxSdk.Calls.Count(c => c == "ShowRewardedAd"));
        Assert.True(AdsHelper.RewardedVideo.IsAdReady);
    }

    [Fact]
    public void InterstitialShowsNoSoonerThanTheIntervalAndTimesOutWhenNotLoaded()
    {
        StartAds();
        int done = 0;
        Adjust.Events.Clear();
        PlayerPrefs.SetInt("adjust_inter_impression_count", 9); // the next impression is the 10th, which Adjust counts
        Assert.True(AdManager.IsFirstInterstitial);
        // The first interstitial is shown even though the pacing interval has not run out. The
        // done callback fires once, after the ad ends within the seven seconds. Seeding the count
        // at 9 makes this impression the 10th, and that impression is the one sent to Adjust.
        AdsHelper.Interstitial.Show(EInterstitialPlacement.Reception, () => done++);
        MaxSdk.FailNextLoad = true; // the reload after it fails
        EngineLoop.Run(1f);
        Assert.Contains("Interstitial", MaxSdk.OnScreen);
        Assert.False(AdManager.IsIntervalOver);
        EngineLoop.Run(6f);
        Assert.Equal(1, done);
        Assert.False(AdManager.IsFirstInterstitial);
        Assert.Contains("inter_imp_10", Adjust.Events);

        // Issued right after the first ad, inside the interval. The callback has already run by
        // the next line with no Run in between, so done reaches 2 synchronously.
        AdsHelper.Interstitial.Show(EInterstitialPlacement.ER, () => done++);
        Assert.Equal(2, done);

        // The pacing is turned off, but the reload was made to fail, so Room1 waits for an ad that
        // never arrives. The callback comes only between four and six seconds later, and
        // ShowInterstitial is still counted once.
        AdManager.Inst.interstitialInterval = 0f;
        AdsHelper.Interstitial.Show(EInterstitialPlacement.Room1, () => done++);
        EngineLoop.Run(4f);
        Assert.Equal(2, done);
        EngineLoop.Run(2f);
        Assert.Equal(3, done);
        Assert.Equal(1, MaxSdk.Calls.Count(c => c == "ShowInterstitial"));
    }

    [Fact]
    public void BannerAndMrecLoadShowAndHide()
    {
        StartAds();
        FirebaseAnalytics.Events.Clear();
        // Loading sends the Firebase banner event but puts nothing on screen; only Show does that,
        // and Hide removes it and clears IsVisibled.
        AdsHelper.Banner.Load(EBannerPosition.Bottom);
        EngineLoop.Run(2f);
        Assert.Contains(FirebaseAnalytics.Events, e => e.StartsWith("ad_banner action=loaded"));
        Assert.DoesNotContain("Banner", MaxSdk.OnScreen); // loaded, not yet shown
        AdsHelper.Banner.Show();
        Assert.True(AdsHelper.Banner.IsVisibled);
        Assert.Contains("Banner", MaxSdk.OnScreen);
        AdsHelper.Banner.Hide();
        Assert.False(AdsHelper.Banner.IsVisibled);
        Assert.DoesNotContain("Banner", MaxSdk.OnScreen);

        // The MREC is not loaded before ShowMREC. That call loads it and puts it on screen two
        // seconds later, with no separate load step.
        Assert.False(AdManager.IsMRECReady());
        AdManager.ShowMREC();
        EngineLoop.Run(2f);
        Assert.True(AdManager.IsMRECReady());
        Assert.Contains("MRec", MaxSdk.OnScreen);
        AdManager.HideMREC();
        Assert.DoesNotContain("MRec", MaxSdk.OnScreen);
    }

    [Fact]
    public void AppOpenAdShowsOnResumeOnceAndLoadsTheNext()
    {
        StartAds();
        AppOpenAdManager.Instance.LoadAd();
        EngineLoop.Run(2f);
        Assert.True(AppOpenAdManager.Instance.IsAdAvailable);
        Assert.True(AnalyticsSender.AdsAppOpen.IsLoaded());

        // Two pause and resume cycles are sent with no Run between them. The ad is shown once
        // only, because the second resume arrives while the first ad is still showing.
        AdManager.EnablePauseAd = true;
        for (int i = 0; i < 2; i++)
        {
            EngineLoop.SendApplicationMessage("OnApplicationPause", true);
            EngineLoop.SendApplicationMessage("OnApplicationPause", false);
        }
        Assert.True(AppOpenAdManager.Instance.IsShowingAd);
        Assert.Equal(1, AppOpenAd.Shown);

        // After the app-open ad closes, a new one has been loaded, so IsAdAvailable is true again.
        EngineLoop.Run(7f);
        Assert.False(AppOpenAdManager.Instance.IsShowingAd);
        Assert.True(AppOpenAdManager.Instance.IsAdAvailable);
    }

    private static Transform Player => PlayerManager.Instance.PlayerTransform;

    /// <summary>Starts the app into the game; with <paramref name="unlock"/>, takes the start bonus and buys the first
    /// zone, whose bed A switches the game's ads on.</summary>
    private static void StartGame(bool unlock)
    {
        StartAds();
        // Dismisses the update prompt that the app shows on start; the game is only reachable
        // after it.
        Click("AppUpdateNotifyPopupView(Clone)/BTN_Update");
        EngineLoop.Run(3f);
        if (!unlock) return;
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Walk(1, 0, 1.2f);
        EngineLoop.Run(14f);
    }

    [Fact]
    public void GameAdsAppearOnTheirTimersAndPayOrBoostWhenWatched()
    {
        StartGame(true);
        // Money is read after the unlock purchase, so each check below is the ad payout alone. The
        // zone pays 40 here, and the money pop-up later brings the total to 90, which is 50 more.
        int money = Money;
        EngineLoop.Run(58f);
        Assert.True(GameObject.Find("AdZone"));
        Walk(0, 1, 2.4f); // into the ad zone on the floor
        EngineLoop.Run(6f);
        Assert.Equal(money + 40, Money);
        Assert.False(GameObject.Find("AdZone"));

        // The boost pop-up appears within 23 more seconds. Watching it sets SpeedBoost to 2, and a
        // one-second walk must then move the player between 9.5 and 10.5 units along z. Twenty
        // seconds later the boost is back to 1 and its timer object is gone.
        EngineLoop.Run(23f);
        Click("AdsUI/BoostPopUp");
        Click("AdsUI/BoostPopUp/Window/WatchButton");
        EngineLoop.Run(6f);
        Click("AdsUI/BoostPopUp/Window/CloseButton");
        Assert.Equal(2f, AdController.Instance.SpeedBoost);
        float z = Player.position.z;
        Walk(0, 1, 1f);
        Assert.InRange(z - Player.position.z, 9.5f, 10.5f);
        EngineLoop.Run(20f);
        Assert.Equal(1f, AdController.Instance.SpeedBoost);
        Assert.False(GameObject.Find("AdsUI/SpeedBoostTimer"));

        EngineLoop.Run(10f);
        Click("AdsUI/MoneyPopUp");
        Click("AdsUI/MoneyPopUp/Window/WatchButton");
        EngineLoop.Run(6f);
        Click("AdsUI/MoneyPopUp/Window/CloseButton");
        Assert.Equal(money + 90, Money);
        Assert.False(GameObject.Find("AdsUI/MoneyPopUp"));
    }

    [Fact]
    public void GameInterstitialComesAtItsIntervalAndItsTimerRunsAgainAfterIt()
    {
        StartGame(true);
        AdController ads = AdController.Instance;
        // Stops half a second short of the timer reaching the interval. For example, with an
        // interval of 45 and a timer at 10, it runs 34.5 seconds, and the following one-second run
        // crosses the mark and shows the ad.
        EngineLoop.Run(ads.InterSpawnInterval - ads.InterSpawnTimer - 0.5f);
        Assert.DoesNotContain("ShowInterstitial", MaxSdk.Calls);
        EngineLoop.Run(1f);
        Assert.Contains("Interstitial", MaxSdk.OnScreen);
        EngineLoop.Run(4f);
        // InterSpawnTimer is held at 0 while the ad is on screen, and it starts counting again
        // once the ad closes, reading 0.5 to 2 two seconds later.
        Assert.Equal(0f, ads.InterSpawnTimer); // stopped while it shows
        EngineLoop.Run(2f);
        Assert.InRange(ads.InterSpawnTimer, 0.5f, 2f);

        AdManager.Inst.interstitialInterval = 0f; // the SDK's own pacing counts the device's clock
        EngineLoop.Run(ads.InterSpawnInterval);
        Assert.Equal(2, MaxSdk.Calls.Count(c => c == "ShowInterstitial"));
    }

    [Fact]
    public void PopUpZoneShowsItsBoxOncePerVisitAndTheBoxPaysOnlyForAWatchedAd()
    {
        StartGame(false);
        Walk(-1, 0, 2.4f);
        Walk(0, -1, 1.2f); // into the pop-up zone
        EngineLoop.Run(1.5f);
        GameObject box = GameObject.Find("AdsUI/DailyPopUp/Box");
        // The early close must not pay and must not bring the box back while the player stays in
        // the zone; the box reappears only after the player walks out and back in.
        MaxSdk.CloseNextEarly = true;
        Click("AdsUI/DailyPopUp/Box/Frame/Buttons/RewardButton");
        Assert.False(box.activeSelf);
        EngineLoop.Run(6f);
        Assert.Equal(0, Money);
        Assert.False(box.activeSelf); // still standing in the zone

        Walk(0, 1, 0.6f);
        // Leaving the zone removes its gauge object from the scene. Finding it again by name gives
        // null.
        Assert.Null(GameObject.Find("PopUpZone/Gauge")); // hidden as the player left
        Walk(0, -1, 0.6f);
        EngineLoop.Run(1.5f);
        Click("AdsUI/DailyPopUp/Box/Frame/Buttons/RewardButton");
        EngineLoop.Run(6f);
        // Only the second, fully watched ad pays the 30.
        Assert.Equal(30, Money);
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void TestPanelsShowTheAdStateTheyAreGiven()
    {
        StartGame(true);
        // Reads the text of a named child of the test panel.
        TMP_Text Text(string name) => GameObject.Find("AdsUI/AdTestPanel/" + name).GetComponent<TMP_Text>();
        // The ad counter shows the interstitial timer in the same text that string interpolation
        // of the float produces.
        Assert.Equal($"{AdController.Instance.InterSpawnTimer}", Text("adCounter").text);
        AdControllerTest.Instance.ShowSpawnInterval();
        AdControllerTest.Instance.ShowAdReady(AdsHelper.RewardedVideo.IsAdReady);
        Assert.Equal("45", Text("spawnInterval").text);
        Assert.Equal("True", Text("adReady").text);
        EngineLoop.Run(2f);
        // The spawn interval text is shown for less than two seconds and is then cleared to an
        // empty string.
        Assert.Equal("", Text("spawnInterval").text);

        AdTestUI.Create();
        Click("AdTestUI(Clone)/OnShowRewardVideo");
        EngineLoop.Run(6f);
        Click("AdTestUI(Clone)/OnShowBanner");
        Click("AdTestUI(Clone)/OnShowInterstitial");
        EngineLoop.Run(6f);
        // Each button of AdTestUI appends one line to its log, in the order pressed, with the
        // result it got.
        Assert.Equal("RewardedVideo : REWARED\nBanner visible : True\nInterstitial : True\n", GameObject.Find("AdTestUI(Clone)/Log").GetComponent<Text>().text);
        Click("AdTestUI(Clone)/OnClose");
        // The closed panel is gone from the scene only after a step of the loop, so the null check
        // follows Step.
        EngineLoop.Step(0.1f);
        Assert.Null(GameObject.Find("AdTestUI(Clone)"));
    }
}
