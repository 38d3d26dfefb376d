/*
 * Exercises the game's services inside the simulated engine loop: file and sound helpers, particle
 * spawning and button wiring, the effect demo, the saved user profile, file save formats, static
 * data and remote config, localisation with font swapping, the currency counter, and purchases
 * with their receipt verification against a local server. Every test starts after the constructor
 * has loaded scene 0 and run a tenth of a second, so the app's boot objects have already woken.
 * Restart() is called where a test expects saved data to come back from disk rather than from
 * memory. Tests that need a server's answer step frames in real time through RunUntilAnswered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.adjust.sdk;
using EpicToonFX;
using ETFXPEL;
using Firebase.Analytics;
using JalvaNix.Utils;
using Lanlezo.Core;
using Lanlezo.Core.ServerVerifier;
using Lanlezo.LaunchOps.Util;
using Lanlezo.Localize;
using Lanlezo.Statics;
using Lanlezo.UI;
using ReceiptServer;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using BigInteger = System.Numerics.BigInteger;
using StaticRemoteConfig = Lanlezo.Statics.RemoteConfig;

public class ServicesTests : EngineTest
{
    public ServicesTests()
    {
        // Loading scene 0 and running 0.1 s of frames lets the boot objects initialise before each
        // test, which is why the User and store tests can rely on initialisation having started.
        SceneManager.LoadScene(0);
        EngineLoop.Run(0.1f);
    }

    [Fact]
    public void HelpersKeepFilesPlaySoundsSpawnEffectsAndWireButtons()
    {
        // Both files go under persistentDataPath, the folder the game's save helpers write to.
        string dir = Application.persistentDataPath, file = Path.Combine(dir, "a.txt");
        BMFileIO.SaveFileToPath(file, "one");
        BMFileIO.SaveFileToPath(Path.Combine(dir, "b.txt"), "two");
        Assert.Equal("one", BMFileIO.LoadFileDataFromPath(file));
        // CleanFolder deletes every file in the folder except those in the keep list, so a.txt
        // goes and b.txt stays.
        BMFileIO.CleanFolder(dir, new List<string> { "b.txt" });
        Assert.False(File.Exists(file));
        Assert.True(File.Exists(Path.Combine(dir, "b.txt")));

        BMSoundFX sound;
        // DeferAwake holds Awake back until the block ends, so the sound component wakes with its
        // clip list already set.
        using (EngineLoop.DeferAwake())
            sound = new GameObject("Sound").AddComponent<BMSoundFX>().Set("clips", new List<AudioClip> { AudioClip.Create("hit", 44100, 1, 44100, false) });
        BMUtils.PlaySFX("hit", true, 0.5f);
        BMUtils.PlaySFX("hit", true, 0.5f); // within the window: not played again
        // A single AudioSource shows that the repeated call inside the window created nothing.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioSource>());
        Assert.True(GameObject.Find("hit-SFX").GetComponent<AudioSource>().isPlaying);
        // The clip lasts one second, so after 1.1 s its hit-SFX object has been removed and the
        // window has passed, letting the next call play again.
        EngineLoop.Run(1.1f);
        Assert.Null(GameObject.Find("hit-SFX"));
        BMUtils.PlaySFX("hit", true, 0.5f);
        Assert.NotNull(GameObject.Find("hit-SFX"));
        // A newer sound object plays on when an older one goes.
        using (EngineLoop.DeferAwake())
            new GameObject("Sound2").AddComponent<BMSoundFX>().Set("clips", sound.clips);
        // Destroying the first sound object leaves the second to serve PlaySFX, and the one-frame
        // step lets the destroy take effect before the call.
        UnityEngine.Object.Destroy(sound.gameObject);
        EngineLoop.Step(1f / 60f);
        BMUtils.PlaySFX("hit");
        // Two sources: the one started after the window reopened is still within its one-second
        // clip, plus the new one from the second sound object.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<AudioSource>().Length);
        // A gamma value of 0.5 converts to about 0.2176 (0.5 to the power 2.2), which rounds to
        // 0.218 at three decimals.
        Assert.Equal(0.218f, BMUtils.ConvertGammaToLinear(new Color(0.5f, 0.5f, 0.5f)).r, 3);

        // Registers a prefab under the Effects/Spark resource path so PlayAtLocalPos can load it
        // by its short name.
        Resources.Register("Effects/Spark", EngineLoop.Prefab("Spark"));
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1, 0, 0);
        // The local offset (0, 2, 0) under a parent at (1, 0, 0) puts the effect at world position
        // (1, 2, 0).
        Assert.Equal(new Vector3(1, 2, 0), BMParticleFX.PlayAtLocalPos("Spark", new Vector3(0, 2, 0), parent).transform.position);

        int clicks = 0;
        var button = new GameObject("Button").AddComponent<Button>();
        // The explicit UnityAction cast selects the overload that takes a click listener.
        BMUtils.SetupButtonsEvents(button, (UnityEngine.Events.UnityAction)(() => clicks++));
        button.Click();
        Assert.Equal(1, clicks);
        // GetDataPram reads the key from the object dictionary and returns it as the requested
        // type.
        Assert.Equal(7, BMUtils.GetDataPram<int>(new Dictionary<string, object> { ["n"] = 7 }, "n"));
    }

    [Fact]
    public void EffectDemoCyclesThroughItsEffects()
    {
        // A camera tagged MainCamera is present so the demo can resolve Camera.main.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        ETFXEffectController demo;
        using (EngineLoop.DeferAwake())
        {
            demo = new GameObject("Demo").AddComponent<ETFXEffectController>();
            demo.effects = new[] { EngineLoop.Prefab("Fire"), EngineLoop.Prefab("Ice") };
            // The labels are children of the demo, which is why they are later found as
            // Demo/Effect Name Text and Demo/Effect Index Text.
            SceneTools.Add<Text>("Effect Name Text", demo);
            SceneTools.Add<Text>("Effect Index Text", demo);
        }
        var next = new GameObject("Next").AddComponent<PEButtonScript>();
        next.ButtonType = ButtonTypes.Next;
        // Within 0.15 s the demo has spawned its first effect, Fire.
        EngineLoop.Run(0.15f);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        // Next advances to the second effect, and the Fire instance is removed when Ice appears.
        next.OnButtonClicked();
        EngineLoop.Run(0.15f);
        Assert.Equal("Effect Name: Ice", GameObject.Find("Demo/Effect Name Text").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Fire(Clone)"));
        // Going back from Ice returns to the first effect, shown with a one-based index as 1/2.
        demo.PreviousEffect();
        EngineLoop.Run(0.15f);
        Assert.Equal("Effect number: 1/2", GameObject.Find("Demo/Effect Index Text").GetComponent<Text>().text);
    }

    [Fact]
    public void UserDataChangesAreSavedAndLoadBackAfterARestart()
    {
        // The constructor's boot has already loaded the user profile.
        Assert.True(User.IsInitialize);
        int coins = -1;
        // The listener keeps the value passed by the coin-change event, checked once all the
        // setters have run.
        User.OnChangedCoinEvent.AddListener(c => coins = c);
        User.Coin = 120;
        // This 30-digit value is beyond the range of long, and it is kept as its decimal text, as
        // the raw load at the end shows.
        User.BigCoin = BigInteger.Parse("123456789012345678901234567890");
        User.Key = 3;
        User.Stage = 7;
        // Skin 5 gets a count of 2, read back after the restart.
        User.IncreaseSkinCnt(5, 2);
        User.SetSkinUnlocked(5);
        User.NoAds = true;
        User.RvImpressionCount++;
        // Two increments of banner slot 1 give a daily banner count of 2.
        User.IncreaseBannerCount(1);
        User.IncreaseBannerCount(1);
        Assert.Equal(120, coins);

        // After the restart every value must come from the saved profile.
        Restart();
        EngineLoop.Run(0.1f);
        Assert.Equal((120, 3, 7, 2, true, true, 1, 2), (User.Coin, User.Key, User.Stage, User.GetSkinCnt(5), User.IsSkinUnlocked(5), User.NoAds, User.RvImpressionCount, User.GetDailyBannerCount(1)));
        // A skin that was never unlocked stays locked after the reload.
        Assert.False(User.IsSkinUnlocked(4));
        Assert.Equal("123456789012345678901234567890", FileSaveUtil.Load("UserData_BigCoin"));
    }

    [Fact]
    public void ACorruptSaveFileStartsAFreshProfileAndAMissingFileLoadsAsNull()
    {
        User.Coin = 5;
        // Saving 5 coins first makes sure a real profile file exists to be overwritten.
        User.Save();
        // With both flags false the text is written as it is under the profile's usual key, giving
        // a file that cannot be decoded as a profile.
        FileSaveUtil.Save("UserData", "not base64 at all", true, false);
        Restart();
        EngineLoop.Run(0.1f);
        Assert.True(User.IsInitialize);
        // The unreadable profile is replaced by a fresh one with 0 coins, and the boot still
        // completes.
        Assert.Equal(0, User.Coin);
    }

    [Fact]
    public void FilesSaveAndLoadStringsAndBytesWithAndWithoutBase64()
    {
        string dir = Application.persistentDataPath;
        // With both flags false the key is the file name and the text is written unchanged.
        FileSaveUtil.Save("plain", "text", false, false);
        Assert.Equal("text", File.ReadAllText(Path.Combine(dir, "plain")));
        // The default flags encode both the file name and the content, so neither is on disk in
        // plain form, and Load reverses both.
        FileSaveUtil.Save("hidden", "text");
        Assert.Equal("dGV4dA==", File.ReadAllText(Path.Combine(dir, "aGlkZGVu")));
        Assert.Equal("text", FileSaveUtil.Load("hidden"));
        // The false flag writes the bytes as they are, and LoadBytes with the same flag reads them
        // back.
        FileSaveUtil.SaveBytes("bytes", new byte[] { 1, 2 }, false);
        Assert.Equal(new byte[] { 1, 2 }, FileSaveUtil.LoadBytes("bytes", false));
        // A key with no file loads as null.
        Assert.Null(FileSaveUtil.Load("none"));
    }

    [Fact]
    public void StaticDataParsesIntoRowsAndRemoteConfigReadsEachTypeWithItsDefault()
    {
        // The static RemoteConfig table has four rows, and IS_INTERVAL is the row with id 4.
        Assert.Equal(4, DataBase.GetCount<StaticRemoteConfig>());
        Assert.Equal(4, DataBase.Get<StaticRemoteConfig>(StaticRemoteConfig.IS_INTERVAL).id);
        // Before any remote values arrive, IS_INTERVAL reads as its table default of 30.
        Assert.Equal(30, StaticRemoteConfig.IS_INTERVAL.RemoteConfigToInt());

        // UpdateWithEditor takes a JSON object of string values, and keys outside the table (Prob,
        // Big) are accepted as well, as the reads below show.
        Sd_RemoteConfig.Instance.UpdateWithEditor(JSON.Parse("{\"IS_INTERVAL\":\"45\",\"Prob\":\"0.25\",\"Big\":\"12345678901\"}"));
        Assert.Equal(45, StaticRemoteConfig.IS_INTERVAL.RemoteConfigToInt());
        // IS_ON is absent from the update and keeps its default "1".
        Assert.Equal("1", StaticRemoteConfig.IS_ON.RemoteConfigToString());
        // 12345678901 is beyond the range of int, so it is read through the long reader.
        Assert.Equal((0.25f, 0.25, 12345678901L), ("Prob".RemoteConfigToFloat(), "Prob".RemoteConfigToDouble(), "Big".RemoteConfigToLong()));
    }

    [Fact]
    public void UnknownKeysReadAsDefaultsAndShowTheKey()
    {
        // A key with no row gives a null row, a null string and zero from every numeric reader.
        Assert.Null(DataBase.Get<StaticRemoteConfig>("NONE"));
        Assert.Null("NONE".RemoteConfigToString());
        Assert.Equal((0, 0L, 0f, 0.0), ("NONE".RemoteConfigToInt(), "NONE".RemoteConfigToLong(), "NONE".RemoteConfigToFloat(), "NONE".RemoteConfigToDouble()));
        Assert.Equal(0, StaticRemoteConfig.SPEED_PL.RemoteConfigToInt());
        // Locale returns the key itself when it has no translation, so a missing text shows its
        // key.
        Assert.Equal("no_such_text", "no_such_text".Locale());
    }

    [Fact]
    public void ChoosingALanguageSwapsTheFontsOfEveryLabelAndLocalisesThem()
    {
        TextMeshProUGUI title, level;
        using (EngineLoop.DeferAwake())
        {
            title = SceneTools.Add<TextMeshProUGUI>("Title");
            // The Outline material key makes this label take the outline variant of the Korean
            // font's material after the switch, while the English material keeps the font's name.
            title.gameObject.AddComponent<FontChangeListener>().Set("_tmp", title).Set("_materialKey", "Outline");
            title.gameObject.AddComponent<LocaleInfo>().Set("_tmp", title).Set("_localeKey", "settings");
            level = SceneTools.Add<TextMeshProUGUI>("Level");
            // No material key, so this label always uses the font's base material.
            level.gameObject.AddComponent<FontChangeListener>().Set("_tmp", level);
        }
        EngineLoop.Run(0.1f);
        // Localize fills the label from the "level" entry with 3 as its argument, giving "Level
        // 3".
        LocaleHelper.Localize(level, "level", 3);
        Assert.Equal(("Settings", "Level 3", "NotoSans", "NotoSans"), (title.text, level.text, title.font.name, title.fontSharedMaterial.name));

        // Setting App.Language re-localises and re-fonts every listening label at once, with no
        // frame step needed.
        App.Language = SystemLanguage.Korean;
        Assert.Equal(("설정", "레벨 3"), (title.text, level.text));
        Assert.Equal(("NotoSansKR", "NotoSansKR_Outline", "NotoSansKR"), (level.font.name, title.fontSharedMaterial.name, level.fontSharedMaterial.name));
        // The new font is also added to TMP's fallback font list.
        Assert.Contains(title.font, TMP_Settings.fallbackFontAssets);
    }

    /// <summary>
    /// A minimal counter whose overrides do nothing except record the value shown, so the base
    /// class's fly-in and counting logic can be observed through Shown.
    /// </summary>
    private class CoinHUD : CurrencyHUDBase_Long
    {
        public long Shown;
        protected override void _OnDestroy() { }
        protected override void _Start() { }
        protected override void _OnAbsorbParticle() { }
        protected override void PlayHaptic() { }
        protected override void RegistEvent(Action<long> callback) { }
        protected override void UnregistEvent(Action<long> callback) { }
        protected override void _ApplyValue_ForUI(long value) => Shown = value;
        /// <summary>
        /// The counter starts from 0.
        /// </summary>
        protected override long GetCurrencyValue_FromUserData() => 0;
    }

    [Fact]
    public void ACurrencyCounterFliesGainsInAndShowsASpendAtOnce()
    {
        var errors = new List<string>();
        // Collects logged exceptions so that a failure inside the animation fails the test even
        // though it would not throw here.
        Application.logMessageReceived += (text, _, type) => { if (type == LogType.Exception) errors.Add(text); };
        CoinHUD hud;
        using (EngineLoop.DeferAwake())
        {
            hud = SceneTools.Add<CoinHUD>("CoinHUD");
            // The effector and icon are wired into the HUD's private fields before Awake runs.
            hud.Set("_fx", SceneTools.Add<CurrencyEffector>("Fx", hud)).Set("_icon", SceneTools.Add<Image>("Icon", hud));
        }
        // A gain is animated, so the shown value stays at 0 while the coins fly in.
        hud.Refresh(100, false);
        EngineLoop.Run(0.3f);
        Assert.Equal(0, hud.Shown); // the coins are still flying in
        hud.Refresh(60, false); // spent before they land
        // A lower value is shown at once and overrides the pending fly-in.
        Assert.Equal(60, hud.Shown);
        EngineLoop.Run(2f);
        // When the earlier fly-in finishes it does not push the shown value back up to 100.
        Assert.Equal(60, hud.Shown);
        Assert.Empty(errors);
    }

    /// <summary>Runs frames in real time too, so that a local server's answer comes back on the loop.</summary>
    private static void RunUntilAnswered(Func<bool> answered)
    {
        // The loop gives up after 300 frames, about three seconds of sleep plus frame work, so a
        // server that never answers cannot hang the test.
        for (int i = 0; i < 300 && !answered(); i++)
        {
            // Sleeping gives the server thread and the network time to progress between simulated
            // frames.
            Thread.Sleep(10);
            EngineLoop.Step(1f / 60f);
        }
    }

    [Fact]
    public void PurchasesAreDeclinedUnlessPaidAndThePaidOnesReceiptIsRefusedByTheServer()
    {
        Restart(); // the game registers its products before App's init starts the store
        // Starts the local receipt server and sets its address, Base64-encoded, as the
        // verification endpoint.
        Common.EndpointVerifier = ReceiptService.Start().EncodeToBase64();
        TestStore.Prices["vip"] = (4.99m, "EUR");
        PaymentManager.RegistSubscription(new[] { "vip" });
        PaymentManager.RegistAdjustIds(new string[0], new string[0]);
        PaymentManager.RegistAdjustSubscription(new[] { "tok_vip" });
        EngineLoop.Run(0.1f);
        // The store must have finished initialising before any purchase is made.
        Assert.True(IapManager.IsInitialized);
        // Clears the Adjust events from initialisation so that any purchase event would stand out.
        Adjust.Events.Clear();

        var results = new List<bool>();
        // The first attempt is not paid by the test store, so it reports false.
        PaymentManager.PurchaseSubscription((paid, _) => results.Add(paid), "vip");
        // The second attempt is paid, its receipt goes to the server, and the server's refusal
        // makes it report false too.
        TestStore.WillPay.Add("vip");
        PaymentManager.PurchaseSubscription((paid, _) => results.Add(paid), "vip");
        RunUntilAnswered(() => results.Count == 2);
        Assert.Equal(new[] { false, false }, results);
        // The server received a PUT carrying the bundle, product and order ids, proving the paid
        // receipt was sent.
        Assert.Contains(ReceiptService.Requests, r => r.StartsWith("PUT  {\"bundle_id\":\"com.example.program\",\"product_id\":\"vip\",\"order_id\":\"GPA."));
        // A refused receipt reports no revenue to Adjust or Firebase.
        Assert.Empty(Adjust.Events);
        Assert.DoesNotContain(FirebaseAnalytics.Events, e => e.StartsWith("ecommerce_purchase"));

        var restored = new List<(string, bool)>();
        // ProductPurchased reports each restored product with whether its receipt was found valid.
        LanlezoIAPManager.Instance.ProductPurchased += (string id, bool paid, bool valid, ref string receipt) => restored.Add((id, valid));
        IapManager.RestorePurchases(results.Add);
        RunUntilAnswered(() => restored.Count == 1);
        Assert.Equal(new[] { ("vip", false) }, restored);
        // The discounted price is the real price times the factor, 4.99 × 2 = 9.98, in the same
        // currency.
        Assert.Equal(("4.99 EUR", "EUR", "9.98 EUR"), (IapManager.GetProductPrice("vip"), IapManager.GetProductCurrencyCode("vip"), IapManager.GetProductPriceWithFakeDiscount("vip", 2f)));
    }

    [Fact]
    public void ReceiptsGoToTheEndpointWhichRefusesThemAndASilentOneTimesOut()
    {
        Common.EndpointVerifier = ReceiptService.Start().EncodeToBase64();
        // The payload is a signature plus an inner JSON carrying the order id GPA.1, all
        // Base64-encoded.
        string payload = "{\"signature\":\"sig\",\"json\":\"{\\\"orderId\\\":\\\"GPA.1\\\"}\"}".EncodeToBase64();
        var results = new List<ReceiptVerifier.ECode>();

        // An empty transaction id is answered with ERROR_TRANSACTION_ID.
        new ReceiptVerifier().Verify(results.Add, "com.example.program", "noads", "", payload, "receipt");
        // With T1 the request reaches the server, which refuses the bundle id.
        new ReceiptVerifier().Verify(results.Add, "com.example.program", "noads", "T1", payload, "receipt");
        RunUntilAnswered(() => results.Count == 2);
        Assert.Equal(new[] { ReceiptVerifier.ECode.ERROR_TRANSACTION_ID, ReceiptVerifier.ECode.ERROR_SERVER_BUNDLE_ID }, results);
        // Both the order id from the inner JSON and the transaction id are sent.
        Assert.Contains(ReceiptService.Requests, r => r.Contains("\"product_id\":\"noads\",\"order_id\":\"GPA.1\",\"t_id\":\"T1\""));

        var silent = new TcpListener(IPAddress.Loopback, 0); // takes the request and never answers
        silent.Start();
        // Port 0 lets the system choose a free port, and the endpoint is pointed at it.
        Common.EndpointVerifier = $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}/verify".EncodeToBase64();
        new ReceiptVerifier().Verify(results.Add, "com.example.program", "noads", "T2", payload, "receipt");
        // No answer by 9.9 s, then ERROR_SERVER_INTERNAL by 10.1 s, so the request times out
        // between the two.
        EngineLoop.Run(9.9f);
        Assert.Equal(2, results.Count);
        EngineLoop.Run(0.2f);
        Assert.Equal(ReceiptVerifier.ECode.ERROR_SERVER_INTERNAL, results[2]);
        silent.Stop();
    }
}
