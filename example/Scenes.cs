/*
 * Fills the host's registries once, so later code can load by name or path. It ties three scene
 * names to builders: Boot gets BuildBoot, while Game and Hospital2 share GameScene.Build. It then
 * builds prefabs and materials and registers each under a Resources path. Both builders create
 * objects through Add and fill named fields through Set, which the asset builder chains because
 * Set hands back its receiver.
 */
using CandyCoded.HapticFeedback;
using Lanlezo.Core;
using Lanlezo.Core.AppUpdateNotify;
using Lanlezo.UIv2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneTools;

/// <summary>The host's part: builds the scenes as the Unity project would hold them and registers them in build order.</summary>
public static class Scenes
{
    /// <summary>
    /// Guards Register, so a second call, such as SdkExample.Run after another start, returns
    /// before the scenes and assets are registered twice.
    /// </summary>
    private static bool _registered;

    public static void Register()
    {
        if (_registered) return;
        _registered = true;
        // Registration order is the build order, so Boot becomes scene 0, the index SdkExample
        // passes to LoadScene.
        SceneManager.Register("Boot", BuildBoot);
        SceneManager.Register("Game", GameScene.Build);
        SceneManager.Register("Hospital2", GameScene.Build);
        // The using block disposes what DeferAwake returns when BuildAssets finishes or throws, so
        // the deferral covers exactly the asset building.
        using (EngineLoop.DeferAwake()) BuildAssets();
    }

    /// <summary>The prefabs and materials the code loads from Resources.</summary>
    private static void BuildAssets()
    {
        var view = EngineLoop.Prefab("AppUpdateNotifyPopupView").AddComponent<AppUpdateNotifyPopupView>();
        // Each button is created under the same name as the field it fills, and chaining works
        // because Set returns the view.
        view.Set("BTN_Update", Add<Button>("BTN_Update", view)).Set("BTN_NotNow", Add<Button>("BTN_NotNow", view));
        foreach (string text in new[] { "TXT_Title", "TXT_Message", "TXT_UpdateCaption", "TXT_NotNowCaption" })
            view.Set(text, Add<Text>(text, view));
        // Instances of this prefab take the name AppUpdateNotifyPopupView(Clone), which is the
        // path SdkExample clicks BTN_Update under.
        Resources.Register("AppUpdateNotify/AppUpdateNotifyPopupView", view.gameObject);

        var info = EngineLoop.Prefab("CanvasMixedAppUpdate").AddComponent<IMXAppUpdateInfoCanvas>();
        foreach (string button in new[] { "_skipButton", "_updateButton", "_closeButton" })
            info.Set(button, Add<Button>(button, info));
        Resources.Register("AppUpdateNotify/CanvasMixedAppUpdate", info.gameObject);

        // Materials need no prefab: a plain Material named after its key is enough to register
        // under the Localize path.
        foreach (string material in new[] { "NotoSans", "NotoSansKR", "NotoSansKR_Outline" })
            Resources.Register("Localize/Materials/" + material, new Material { name = material });
        var adTest = EngineLoop.Prefab("AdTestUI").AddComponent<Lanlezo.Ads.AdTestUI>();
        adTest.Set("_log", Add<Text>("Log", adTest));
        foreach (string button in new[] { "OnShowBanner", "OnHideBanner", "OnShowInterstitial", "OnShowRewardVideo", "OnClearLog", "OnClose" })
            Add<Button>(button, adTest).onClick.AddPersistentListener(adTest, button);
        Resources.Register("AdTestUI", adTest.gameObject);
    }

    /// <summary>Scene 0: what starts the program.</summary>
    private static void BuildBoot()
    {
        Add<HapticFeedbackController>("HapticFeedbackController");
        Add<UIHandler>("UIHandler");
        Add<App>("App");
        var logo = Add<CanvasGroup>("LogoLanlezoOnly");
        // The Animator and Image are created under the logo's CanvasGroup, and Loader's
        // _logoLanlezoOnly receives that group together with this info.
        var logoInfo = new Loader.LogoInfo { _animator = Add<Animator>("Logo", logo), _mainLogo = Add<Image>("MainLogo", logo) };
        Add<Loader>("Loader").Set("_logoLanlezoOnly", new Loader.LogoLanlezoOnly { _canvasGroup = logo, _lanlezo = logoInfo });
    }
}
