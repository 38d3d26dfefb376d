/*
 * Drives one scripted run of the SDK layer. It first seeds the store price, subscription and
 * Adjust lists and a remote-config JSON, then boots scene 0 and clicks through the update pop-up
 * with an input script. After that it calls, in turn, analytics, StatController, banner and MREC
 * ads, purchases, receipt verification, user and file saving, statics, remote config and
 * localisation, logging each result with an [sdk] prefix. Answers that come later, the ad loads
 * and the receipt check, are waited for by running EngineLoop before their results are read.
 */
using System.Threading;
using GameAnalyticsSDK;
using Lanlezo.Ads;
using Lanlezo.Core;
using Lanlezo.Core.AnalyticsV2;
using Lanlezo.Core.ServerVerifier;
using Lanlezo.LaunchOps.Ads;
using Lanlezo.LaunchOps.Analytics;
using Lanlezo.LaunchOps.Util;
using Lanlezo.Statics;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Statics = Lanlezo.Statics.RemoteConfig;

/// <summary>`dotnet run --project example -- sdk`: boots as the plain start does and answers the pop-up, then makes once
/// each the SDK layer's calls that the game itself never makes, logging what comes back.</summary>
public static class SdkExample
{
    private static void Log(string line) => Debug.Log("[sdk] " + line);

    /// <summary>
    /// Returns 0 as the exit code whatever happens: no step checks its result, so a failure shows
    /// only in the logged lines or as an exception.
    /// </summary>
    public static int Run()
    {
        // Before the boot, as the game's start and the outside services would have them: the store's product and
        // price, the Adjust token it reports a purchase with, and a remote config the GameAnalytics server delivers.
        TestStore.Prices["vip"] = (4.99m, "EUR");
        PaymentManager.RegistSubscription(new[] { "vip" });
        PaymentManager.RegistAdjustIds(new string[0], new string[0]);
        PaymentManager.RegistAdjustSubscription(new[] { "tok_vip" });
        // IS_INTERVAL arrives as the string "45", and the remote-config log further down reads it
        // through RemoteConfigToInt. SPEED_PL is absent here, so that log labels its value as the
        // default.
        GameAnalytics.RemoteConfigsJson = "{\"IS_INTERVAL\":\"45\"}";
        Scenes.Register();
        SceneManager.LoadScene(0);
        // After Boot loads, the script waits 1 s, clicks the update button on the pop-up's clone,
        // and waits 2 s more before any SDK call is made.
        InputScript.Run(new[] { "wait 1", "click AppUpdateNotifyPopupView(Clone)/BTN_Update", "wait 2" });

        Log("stages 1 (its Adjust tokens in the settings) and 3 (none), a funnel, a design and a custom event");
        AnalyticsHelper.SendStage_Start(1);
        AnalyticsHelper.SendStage_Complete(1, 30);
        AnalyticsHelper.SendStage_Start(3);
        AnalyticsHelper.SendStage_Fail(3);
        AnalyticsHelper.SendFunnel_Start("tutorial");
        AnalyticsSender.DesignEvent.SendEvent("Shop", "Open");
        AnalyticsSender.AddUserProperty("tier", "gold");
        // The group collects long parameters by name (here coins = 5), and ToList hands them to
        // the custom event's longParams argument.
        var coins = new CustomEventParamGroup<CustomEventLongParam, long>();
        coins.Add("coins", 5);
        AnalyticsSender.CustomEvent.Send("shop_open", longParams: coins.ToList());

        Log("StatController's events");
        StatController.Instance.SendStageStart(2);
        StatController.Instance.UpgradeCustomEvent("speed", 2, 150);
        StatController.Instance.TutorialReceptionDesk();
        StatController.Instance.PatientTreatedCustomEvent("flu");

        AdsHelper.Banner.Load(EBannerPosition.Bottom);
        AdManager.ShowMREC();
        // Loads in the MaxSdk stub answer after LoadSeconds, 1 s by default, so 1.5 s of engine
        // time lets both land. That stub puts a banner on screen only through ShowBanner, so the
        // first log tells whether Load alone already showed it.
        EngineLoop.Run(1.5f);
        Log($"banner loaded: on screen {MaxSdk.OnScreen.Contains("Banner")}");
        AdsHelper.Banner.Show();
        Log($"banner shown: visible {AdsHelper.Banner.IsVisibled}; MREC ready {AdManager.IsMRECReady()}, on screen {MaxSdk.OnScreen.Contains("MRec")}");
        AdsHelper.Banner.Hide();
        AdManager.HideMREC();
        Log($"banner hidden: visible {AdsHelper.Banner.IsVisibled}; MREC on screen {MaxSdk.OnScreen.Contains("MRec")}");
        AdTestUI.Create();
        // The lookup by the clone's name shows whether Create instantiated the AdTestUI prefab
        // that Scenes registered.
        Log("ad test panel open: " + (GameObject.Find("AdTestUI(Clone)") != null));

        Log($"products: {LanlezoIAPManager.Instance._GetProductIDList}; vip {PaymentManager.GetProductPrice("vip")} in {PaymentManager.GetProductCurrencyCode("vip")}");
        // These callbacks log only when they fire; nothing here waits for them, unlike the receipt
        // check below.
        PaymentManager.PurchaseSubscription((paid, _) => Log("vip bought: " + paid), "vip");
        PaymentManager.Restore(done => Log("restore asked: " + done));
        ReceiptVerifier.ECode? answer = null;
        // The payload is a JSON object holding a json string with an order id and an empty
        // signature, Base64-encoded through EncodeToBase64.
        string payload = "{\"json\":\"{\\\"orderId\\\":\\\"GPA.1\\\"}\",\"signature\":\"\"}".EncodeToBase64();
        new ReceiptVerifier().Verify(code => answer = code, Application.identifier, "vip", "T1", payload, "receipt");
        // Verify answers through its callback, so each pass sleeps 10 ms and steps the engine one
        // 60 Hz frame until answer is set. If no answer ever comes, this loop never ends.
        while (answer == null)
        {
            Thread.Sleep(10);
            EngineLoop.Step(1f / 60f);
        }
        Log("receipt checked: " + answer);

        User.Coin = 120;
        User.Key = 3;
        User.NoAds = true;
        User.Save();
        // Save followed by Init writes the three values and reads them back, so the log shows
        // whether the round trip kept 120, 3 and True.
        User.Init();
        Log($"user saved and loaded back: coin {User.Coin}, key {User.Key}, no ads {User.NoAds}");
        // sdk_plain is saved and loaded with both flags false, sdk_base64 uses the defaults, and
        // reading sdk_base64 back with true, false is what the log labels its stored form.
        FileSaveUtil.Save("sdk_plain", "text", false, false);
        FileSaveUtil.Save("sdk_base64", "text");
        Log($"files: plain '{FileSaveUtil.Load("sdk_plain", false, false)}', Base64 '{FileSaveUtil.Load("sdk_base64")}' stored as '{FileSaveUtil.Load("sdk_base64", true, false)}'");

        // The statics rows come from DataBase by RemoteConfig key. The next line logs the remote
        // values beside them, where only IS_INTERVAL was seeded above.
        Log($"statics: IS_ON row {DataBase.Get<Statics>(Statics.IS_ON).value}, IS_INTERVAL row {DataBase.Get<Statics>(Statics.IS_INTERVAL).value}");
        Log($"remote config: IS_INTERVAL {Statics.IS_INTERVAL.RemoteConfigToInt()} (from GameAnalytics), IS_ON {Statics.IS_ON.RemoteConfigToInt()}, SPEED_PL {Statics.SPEED_PL.RemoteConfigToInt()} (none: default)");

        var money = GameObject.Find("UI/MoneyText").GetComponent<TextMeshProUGUI>();
        var settings = GameObject.Find("UI/SettingsLabel").GetComponent<TextMeshProUGUI>();
        // The labels are read on both sides of the language switch, so the two lines show the
        // settings text and both labels' fonts before and after App.Language becomes Korean.
        Log($"labels in {App.Language}: '{settings.text}' in {settings.font.name}, money in {money.font.name}");
        App.Language = SystemLanguage.Korean;
        Log($"labels in {App.Language}: '{settings.text}' in {settings.font.name}, money in {money.font.name}");
        return 0;
    }
}
