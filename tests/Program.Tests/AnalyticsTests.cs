/*
 * Checks the analytics layer as the stubbed backends see it. Each test starts with empty event
 * lists for Firebase, GameAnalytics, ByteBrew and Adjust, and captures Unity log lines. It then
 * calls AnalyticsSender, AnalyticsHelper or StatController and compares the exact strings each
 * backend recorded. The session and install tests write their JSON files into persistentDataPath,
 * then use Restart and changes of CultureInfo to check that stored times and dates are read back
 * the same in other regions. Tests that register their own AnalyticsV2Settings destroy them in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ByteBrewSDK;
using com.adjust.sdk;
using Firebase.Analytics;
using GameAnalyticsSDK;
using Lanlezo.Analytics.DeviceInfo;
using Lanlezo.Analytics.Session;
using Lanlezo.Core.AnalyticsV2;
using Lanlezo.LaunchOps.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Lanlezo.Core.AnalyticsV2.AdjustEventSettings;

public class AnalyticsTests : EngineTest
{
    /// <summary>
    /// Every message sent through Application.logMessageReceived during the test, in order. It is
    /// used to check Adjust, Facebook and session log lines.
    /// </summary>
    private readonly List<string> _log = new List<string>();

    public AnalyticsTests()
    {
        // The backend event lists are static, so they are cleared here; otherwise each test would
        // see entries left by earlier ones.
        FirebaseAnalytics.Events.Clear();
        GameAnalytics.Events.Clear();
        ByteBrew.Events.Clear();
        Adjust.Events.Clear();
        Application.logMessageReceived += (text, _, _) => _log.Add(text);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Keeps only events starting with the prefix, in their recorded order. For example, "Stage"
    /// picks StageStart and StageEnd out of the Firebase list.
    /// </summary>
    private static string[] Sent(List<string> events, string prefix) => events.Where(e => e.StartsWith(prefix)).ToArray();

    [Fact]
    public void AppsInitStartsTheSdksAndSendsFirstOpenOncePerInstall()
    {
        // A tenth of a second is enough for AnalyticsSender to start every SDK. The first open
        // goes to Firebase, ByteBrew and Adjust (token fo_app), and is followed by session 1 on
        // its first active day.
        EngineLoop.Run(0.1f);
        Assert.True(AnalyticsSender.IsInited);
        Assert.Equal(new[] { "first_open_event", "session_start session_count=1 active_days=1" }, FirebaseAnalytics.Events);
        Assert.Equal(new[] { "first_open_event BB_custom_event_name=first_open_event" }, ByteBrew.Events);
        Assert.Equal(new[] { "fo_app" }, Adjust.Events);
        Assert.Equal("initialize", GameAnalytics.Events[0]);
        Assert.Contains("[Adjust] start standin-app-token Sandbox", _log);
        Assert.Contains("[Facebook] ActivateApp", _log);

        // After the restart, session_start is sent again with session_count still 1, and
        // first_open_event stays at a single entry.
        Restart(); // within the session's 5 minutes: the same session goes on
        EngineLoop.Run(0.1f);
        Assert.Equal("session_start session_count=1 active_days=1", FirebaseAnalytics.Events.Last());
        Assert.Single(FirebaseAnalytics.Events, "first_open_event");
    }

    [Fact]
    public void StageEventsReachEveryBackendWithTheStage()
    {
        // GameAnalytics gets all three calls. Firebase gets only StageStart and StageEnd for stage
        // 1, because Fail(2) has no matching start. Adjust gets lv1_start and lv1_end after
        // fo_app. ByteBrew names stage n World1:ATHn and uses the words Started, Completed and
        // Failed.
        AnalyticsSender.Init();
        AnalyticsHelper.SendStage_Start(1);
        AnalyticsHelper.SendStage_Complete(1, 30);
        AnalyticsHelper.SendStage_Fail(2);

        Assert.Equal(new[] { "progression:Start:1", "progression:Complete:1:30", "progression:Fail:2" }, GameAnalytics.Events);
        string[] firebase = Sent(FirebaseAnalytics.Events, "Stage");
        Assert.Equal(2, firebase.Length); // an end with no matching start is dropped
        Assert.Equal("StageStart world=World_1 stage=Stage_1", firebase[0]);
        Assert.StartsWith("StageEnd world=World_1 stage=Stage_1 is_complete=Y duration=", firebase[1]);
        Assert.Equal(new[] { "fo_app", "lv1_start stage_id=1", "lv1_end stage_id=1" }, Adjust.Events);
        Assert.Equal(new[] { "progression:Started:World1:ATH1", "progression:Completed:World1:ATH1:30", "progression:Failed:World1:ATH2" },
            Sent(ByteBrew.Events, "progression"));
        Assert.Empty(Sent(ByteBrew.Events, "funnel")); // the shipped settings leave the stage funnel off

        // These settings carry an Adjust token and turn the stage auto funnel on. They are
        // registered under the name AnalyticsV2Settings, so the Init after Restart uses them.
        var settings = ScriptableObject.CreateInstance<AnalyticsV2Settings>().Set("_adjustAppToken", "token").Set("_useStageAutoFunnel", true);
        Resources.Register("AnalyticsV2Settings", settings);
        try
        {
            Restart();
            GameAnalytics.Events.Clear();
            AnalyticsSender.Init();
            AnalyticsHelper.SendStage_Start(4);
            AnalyticsHelper.SendStage_Complete(4, 10);
            // With the funnel on, each stage call adds a second GameAnalytics progression named
            // Stage4 and a ByteBrew Normal funnel event.
            Assert.Equal(new[] { "progression:Start:4", "progression:Start:Stage4", "progression:Complete:4:10", "progression:Complete:Stage4" }, GameAnalytics.Events);
            Assert.Equal(new[] { "funnel:Normal:Start:Stage4", "funnel:Normal:End:Stage4" }, Sent(ByteBrew.Events, "funnel"));
        }
        finally
        {
            // Runs even when an assert above fails.
            UnityEngine.Object.DestroyImmediate(settings);
        }
    }

    [Fact]
    public void FunnelDesignAndCustomEventsReachTheirBackendsWithUserProperties()
    {
        // Funnel start and end reach GameAnalytics as a progression Start and Complete. Design
        // events join category and name with an underscore. ByteBrew's call_cnt counts repeats of
        // the same event, so the second Buy reads 2.
        AnalyticsSender.Init();
        AnalyticsHelper.SendFunnel_Start("tutorial");
        AnalyticsHelper.SendFunnel_End("tutorial");
        AnalyticsSender.DesignEvent.SendEvent("Shop", "Buy");
        AnalyticsSender.DesignEvent.SendEvent("Shop", "Buy");
        Assert.Equal(new[] { "progression:Start:tutorial", "progression:Complete:tutorial", "design:Shop_Buy", "design:Shop_Buy" }, GameAnalytics.Events);
        Assert.Equal(new[] { "funnel:Tutorial:Start:tutorial", "funnel:Tutorial:End:tutorial" }, Sent(ByteBrew.Events, "funnel"));
        Assert.Equal("Buy category_main=Shop event_name=Buy call_cnt=2", Sent(ByteBrew.Events, "Buy").Last());

        // Setting the same user property twice keeps the last value. Every later custom event then
        // carries tier=platinum on both Firebase and ByteBrew.
        AnalyticsSender.AddUserProperty("tier", "gold");
        AnalyticsSender.AddUserProperty("tier", "platinum");
        var coins = new CustomEventParamGroup<CustomEventLongParam, long>();
        coins.Add("coins", 5);
        AnalyticsSender.CustomEvent.Send("shop_open", longParams: coins.ToList());
        Assert.Equal("shop_open coins=5 tier=platinum", FirebaseAnalytics.Events.Last());
        Assert.Equal("shop_open BB_custom_event_name=shop_open BB_custom_event_coins=5 tier=platinum", ByteBrew.Events.Last());
        var all = new CustomEventParamGroup<CustomEventStringParam, string>();
        all.Add("coins", "all"); // the same name in two lists
        // Both the string list and the long list hold "coins". ByteBrew's line carries one coins
        // entry, the string value all, and not the long 5.
        AnalyticsSender.CustomEvent.Send("shop_close", all.ToList(), coins.ToList());
        Assert.Equal("shop_close BB_custom_event_name=shop_close BB_custom_event_coins=all tier=platinum", ByteBrew.Events.Last());
    }

    [Fact]
    public void AdEventsReachTheAdDelegatorsAndTheirBackends()
    {
        AnalyticsSender.Init();
        var banner = AnalyticsSender.AdsBannerEvent;
        // A banner load, load failure and revenue go to different backends. Firebase gets all
        // three, with the revenue as ad_impression, ad_platform in lower case and currency USD.
        // GameAnalytics gets only the failure, as a resource event. ByteBrew gets ad_start and
        // ad_failed.
        banner.Load("home");
        banner.FailedToLoad("home", EErrorFromType.MaxSdk, 204, "no fill");
        banner.RevenuePaid("unit", new RevenuePaidInfo("AppLovin", "unit", "home", "np", 0.5));
        Assert.Equal(new[]
        {
            "ad_banner action=load placement=home is_first=0",
            "ad_banner action=fail_load placement=home fail_platform=MaxSdk fail_code=204",
            "ad_impression ad_platform=applovin ad_source=AppLovin ad_unit_name=unit placement=home value=0.5 currency=USD",
        }, Sent(FirebaseAnalytics.Events, "ad_"));
        Assert.Equal(new[] { "resource:Undefined:Ad_Failed:2:home:RERUN" }, GameAnalytics.Events);
        Assert.Equal(new[] { "ad_start sdk=applovin ad_type=banner placement=home", "ad_failed sdk=applovin ad_type=banner placement=home category=1" },
            Sent(ByteBrew.Events, "ad_"));

        var inter = AnalyticsSender.AdsInterstitialEvent;
        inter.Loaded("level_end");
        // IsLoaded returns the placement passed to Loaded, and the next Show clears it.
        Assert.True(inter.IsLoaded(out string placement));
        Assert.Equal("level_end", placement);
        inter.Show("level_end");
        Assert.False(inter.IsLoaded(out _));
        // Eleven revenue events yield a single Adjust inter_imp_10: the 10th impression is sent,
        // and the 11th adds nothing.
        for (int i = 0; i < 11; i++)
            inter.RevenuePaid("unit", new RevenuePaidInfo("AppLovin", "unit", "level_end", "np", 0.1));
        Assert.Equal(new[] { "fo_app", "inter_imp_10" }, Adjust.Events);

        AnalyticsSender.AdsRewardedVideoEvent.Show("revive");
        AnalyticsSender.AdsRewardedVideoEvent.FailedToShow("revive", EErrorFromType.MaxSdk, 204, "no fill");
        Assert.Equal(new[]
        {
            "ad_rewarded_show message=rewarded placement with placement 'revive' will call Unity Rewarded Ad Show.",
            "ad_rewarded_failed_to_show errorcode=204 adsource=MaxSdk message=reward Ad Unit failed to show with placement 'revive'. (no fill)",
        }, Sent(FirebaseAnalytics.Events, "ad_rewarded"));
        Assert.Equal("ad:RewardedVideo:FailedShow:MaxSdk:204:no fill", GameAnalytics.Events.Last());
    }

    [Fact]
    public void SessionsAreCountedAndPlayTimeIsKeptAcrossRestarts()
    {
        string path = Path.Combine(Application.persistentDataPath, "session_data.json");
        // Seeds a stored session: count 3, 4 minutes today, 10 minutes in total, last ended at
        // lastEnd. In a custom format string, ':' is the current culture's time separator, so the
        // times are written in that culture's style.
        void Seed(DateTime date, DateTime lastEnd) => File.WriteAllText(path, JsonUtility.ToJson(new SessionData
        {
            sessionId = Guid.NewGuid().ToString(), sessionCount = 3, elapsedTime = "00:30:00",
            sessionStartTime = lastEnd.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss.fff"),
            todayPlayTime = "00:04:00", totalPlayTime = "00:10:00", currentDate = date.ToString("yyyy-MM-dd"),
            lastSessionEndTime = lastEnd.ToString("yyyy-MM-dd HH:mm:ss.fff"),
        }));
        // Every seeded time derives from this one reading, so the 6- and 1-minute gaps are exact
        // relative to it.
        DateTime now = DateTime.UtcNow;
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // With no earlier data the first launch counts as session 1.
            SessionTimeTracker.Initialize(); // the first launch is session 1
            Assert.Equal(1, SessionTimeTracker.GetSessionCount());
            SessionTimeTracker.Quit();
            Thread.Sleep(100);

            // The last end is 6 minutes ago, past the 5-minute gap, so the seeded count of 3
            // becomes 4. Today's 4 minutes read as 240 seconds and the total as 600; the ranges
            // leave 5 seconds for running time.
            Seed(now, now.AddMinutes(-6));
            SessionTimeTracker.Initialize();
            Assert.Equal(4, SessionTimeTracker.GetSessionCount());
            // The newest "Session Initialized" log line ends with the session id now stored in the
            // file.
            Assert.EndsWith(SessionFileManager.LoadSessionData().sessionId, _log.Last(l => l.Contains("Session Initialized")));
            Assert.InRange(SessionTimeTracker.GetTodayPlayTimeSeconds(), 240, 245);
            Assert.InRange(SessionTimeTracker.GetTotalPlayTimeSeconds(), 600, 605);
            SessionTimeTracker.Quit();

            Restart(); // within the 5 minute gap: the same session goes on
            SessionTimeTracker.Initialize();
            Assert.Equal(4, SessionTimeTracker.GetSessionCount());
            Assert.InRange(SessionTimeTracker.GetTodayPlayTimeSeconds(), 240, 245);
            SessionTimeTracker.Quit();
            Thread.Sleep(100); // the tracker thread's last save lands before the file is seeded

            // Yesterday's date with a last end one minute ago still gives count 4. Today's time
            // starts from 0, and the 600-second total is kept.
            Seed(now.AddDays(-1), now.AddMinutes(-1)); // a new day starts a session and today's time anew
            SessionTimeTracker.Initialize();
            Assert.Equal(4, SessionTimeTracker.GetSessionCount());
            Assert.InRange(SessionTimeTracker.GetTodayPlayTimeSeconds(), 0, 5);
            Assert.InRange(SessionTimeTracker.GetTotalPlayTimeSeconds(), 600, 605);
            SessionTimeTracker.Quit();
            Thread.Sleep(100);

            // Danish uses '.' as its time separator, so the seeded timestamps contain dots.
            CultureInfo.CurrentCulture = new CultureInfo("da-DK");
            Seed(now, now.AddMinutes(-1)); // written in Danish, with dots between hours and minutes
            foreach (string region in new[] { "da-DK", "ar-SA", "th-TH" }) // then the region changes: the same session goes on
            {
                // DefaultThreadCurrentCulture is set too, so threads started after this point,
                // such as the tracker's, run in the same region. ar-SA and th-TH default to
                // non-Gregorian calendars. The count staying 3 each time shows the stored
                // one-minute-old end is still read as within the gap.
                CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(region);
                Restart();
                SessionTimeTracker.Initialize();
                Assert.Equal(3, SessionTimeTracker.GetSessionCount());
                SessionTimeTracker.Quit();
                Thread.Sleep(100);
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            // Resetting to null makes new threads use the system culture again.
            CultureInfo.DefaultThreadCurrentCulture = null;
            SessionTimeTracker.Quit();
        }
    }

    [Fact]
    public void DeviceInfoTakesTheCountryFromTheServiceAndInstallInfoCountsActiveDays()
    {
        // Binding to port 0 yields a free port. The listener is stopped so that HttpListener can
        // take the same port for the fake country service.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var service = new HttpListener();
        service.Prefixes.Add($"http://127.0.0.1:{port}/");
        service.Start();
        // Answers exactly one request with a success body that gives country code KR.
        service.BeginGetContext(ar =>
        {
            HttpListenerContext context = service.EndGetContext(ar);
            byte[] body = Encoding.UTF8.GetBytes("{\"status\":\"success\",\"country\":\"South Korea\",\"countryCode\":\"KR\"}");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }, null);
        DeviceInfoManager.CountryApiUrl = $"http://127.0.0.1:{port}/json/";
        DeviceInfoManager.Initialize(null);
        string info = Path.Combine(Application.persistentDataPath, "device_info.json");
        // The country arrives in the background, so this polls for up to 5000 ms until
        // device_info.json holds "KR".
        Assert.True(SpinWait.SpinUntil(() => File.Exists(info) && File.ReadAllText(info).Contains("\"KR\""), 5000));
        Assert.Equal("KR", DeviceInfoManager.CountryCode);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, DeviceInfoManager.DeviceId);
        Assert.Equal(SystemInfo.operatingSystem, DeviceInfoManager.OperatingSystem);

        Restart(); // the install file now lives in this run's folder
        // Two records on the same day count as one active day.
        DeviceInstallationInfo.RecordAccessDate();
        DeviceInstallationInfo.RecordAccessDate();
        Assert.Equal(1, DeviceInstallationInfo.GetActiveDaysCount());
        string file = Path.Combine(Application.persistentDataPath, "device_installation_info.json");
        // The "s" format is culture-invariant ISO. The file says the app was installed three days
        // ago and was last used on a past date, so today's record makes two active days.
        File.WriteAllText(file, "{\"installationDate\":\"" + DateTime.Now.AddDays(-3).ToString("s") + "\",\"accessedDates\":[\"2020-01-01\"]}");
        Restart();
        DeviceInstallationInfo.RecordAccessDate();
        Assert.Equal(3, DeviceInstallationInfo.GetDaysSinceInstallation());
        Assert.Equal(2, DeviceInstallationInfo.GetActiveDaysCount());

        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Today's access is recorded under de-DE. It is then read under en-US and recorded
            // again under ar-SA. The active day count staying at 2 shows that the German entry is
            // matched as today and not added a second time.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // today's access is written in German
            File.WriteAllText(file, "{\"installationDate\":\"" + DateTime.Now.AddDays(-3).ToString("s") + "\",\"accessedDates\":[\"2020-01-01\"]}");
            Restart();
            DeviceInstallationInfo.RecordAccessDate();
            CultureInfo.CurrentCulture = new CultureInfo("en-US"); // then the region changes, and again
            Restart();
            Assert.Equal(3, DeviceInstallationInfo.GetDaysSinceInstallation());
            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            Restart();
            DeviceInstallationInfo.RecordAccessDate();
            Assert.Equal(3, DeviceInstallationInfo.GetDaysSinceInstallation());
            Assert.Equal(2, DeviceInstallationInfo.GetActiveDaysCount());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AdjustTokensAreFoundInTheSettingsAndAMissingOneIsReported()
    {
        // The lookups come from AdjustEventSettings.Instance. Each returns true with the
        // configured token; level 9 has no start token, so its lookup returns false.
        Assert.True(Instance.TryGetFirstOpenEventToken(EFirstOpenStyle.App, out string token));
        Assert.Equal("fo_app", token);
        Assert.True(Instance.TryGetSpecificEventToken(ESpecificValueStyle.Level, ESpecificActionStyle.Start, 2, out token));
        Assert.Equal("lv2_start", token);
        Assert.True(Instance.TryGetIapEventToken(EIapActionStyle.NoAds, out token));
        Assert.Equal("iap_noads", token);
        Assert.False(Instance.TryGetSpecificEventToken(ESpecificValueStyle.Level, ESpecificActionStyle.Start, 9, out token));

        AnalyticsSender.Init();
        // The start of stage 9 finds no token, so Adjust receives nothing beyond fo_app and a
        // missing-token line is logged.
        AnalyticsHelper.SendStage_Start(9);
        Assert.Equal(new[] { "fo_app" }, Adjust.Events);
        Assert.Contains("[Adjust] Missing event token", _log);
    }

    [Fact]
    public void StatControllersOnboardingUpgradeAndLevelEventsReachFirebase()
    {
        AnalyticsSender.Init();
        var onboarding = SceneTools.Add<OnboardingManager>("OnboardingManager");
        // Eight onboarding steps, ids 1 to 8, named Step1 to Step8.
        for (int id = 1; id <= 8; id++)
            onboarding.Steps.Add(new OnboardingStep { id = id, name = "Step" + id });
        SceneTools.Add<TutorialFirstTimes>("TutorialFirstTimes");
        var stats = SceneTools.Add<StatController>("StatController"); // after OnboardingManager, as its execution order has it
        // Cleared after setup, so the expected list below holds only what the five calls send.
        FirebaseAnalytics.Events.Clear();

        stats.SendStageStart(2);
        stats.UpgradeCustomEvent("speed", 2, 150);
        stats.TutorialReceptionDesk();
        stats.TutorialReceptionDesk(); // once only
        stats.PatientTreatedCustomEvent("flu");
        // The whole Firebase output of the five calls, in order. The second TutorialReceptionDesk
        // adds nothing, and GameAnalytics receives one progression, for Step5.
        Assert.Equal(new[]
        {
            "tutorial_funnel Name=game_tutorial_start",
            "upgrade upgrade_type=speed step_id=2",
            "in_game_purchase Name=speed Rank=2 Cost=150",
            "level_start_0_5 StageId=0_5 Type=onboarding ProgressIndicator=0.5",
            "tutorial_funnel Name=start_step StepId=1 StepName=Step5",
            "level_start_0_1 StageId=0_1 Type=onboarding ProgressIndicator=0",
            "patient_treated step_id=2 onboarding_step=Step1 tutorial_completed=1 total_tutorial_completion=0",
        }, FirebaseAnalytics.Events);
        Assert.Equal(new[] { "progression:Start:Step5" }, GameAnalytics.Events);
    }

    [Fact]
    public void InitWithoutAnAdjustAppTokenFailsAndNothingIsSent()
    {
        // Settings with no Adjust app token.
        var empty = ScriptableObject.CreateInstance<AnalyticsV2Settings>();
        Resources.Register("AnalyticsV2Settings", empty);
        try
        {
            // xUnit's Assert.Throws matches the exact type, so Init must throw Exception itself
            // and not a subclass. After that IsInited is false and stage sends record nothing.
            Assert.Throws<Exception>(AnalyticsSender.Init);
            Assert.False(AnalyticsSender.IsInited);
            AnalyticsHelper.SendStage_Start(1);
            Assert.Empty(FirebaseAnalytics.Events);
            Assert.Empty(GameAnalytics.Events);
        }
        finally
        {
            // Runs even when an assert above fails.
            UnityEngine.Object.DestroyImmediate(empty);
        }
    }
}
