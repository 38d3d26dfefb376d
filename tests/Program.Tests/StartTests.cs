/*
 * Follows the boot from scene 0 through app and Firebase initialisation, the update popup, the
 * logo fade and the load of the game scene. It also checks that the popup reports one result only
 * after it hides, that the update canvas waits in the game scene after Not Now, that pause and
 * resume do not count a new session each time, and that the chosen language survives a restart.
 * Buttons are pressed by their scene paths and time moves only through EngineLoop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Firebase.Analytics;
using Lanlezo.Core;
using Lanlezo.Core.AppUpdateNotify;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : EngineTest
{

    /// <summary>
    /// Counts the session_start events logged to Firebase so far.
    /// </summary>
    private static int SessionStarts() => FirebaseAnalytics.Events.Count(e => e.StartsWith("session_start"));

    [Fact]
    public void BootAsksForTheUpdateThenFadesTheLogoAndLoadsTheGameScene()
    {
        int loaded = 0;
        Loader.OnLoadComplete.AddListener(() => loaded++);
        SceneManager.LoadScene(0);
        var logo = GameObject.Find("LogoLanlezoOnly").GetComponent<CanvasGroup>();
        EngineLoop.Run(1f);
        Assert.True(App.IsInitialized);
        // SpinUntil steps 20 ms frames while it waits and gives up after 2000 ms.
        Assert.True(SpinWait.SpinUntil(() => { EngineLoop.Step(0.02f); return App.IsInitedFirebase; }, 2000)); // a thread answers
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(AppUpdateNotifyManager.IsVisiblePopup);
        foreach (string text in new[] { "TXT_Title", "TXT_Message", "TXT_UpdateCaption", "TXT_NotNowCaption" })
            Assert.NotEmpty(GameObject.Find("AppUpdateNotifyPopupView(Clone)/" + text).GetComponent<Text>().text);
        // The loader waits for an answer to the popup before it loads the game scene.
        Assert.False(Loader.IsDone);

        Click("AppUpdateNotifyPopupView(Clone)/BTN_Update");
        EngineLoop.Run(1f);
        // The logo stays opaque for the first second after the answer and has faded out by 2.5 s,
        // when the game scene is loaded.
        Assert.Equal(1f, logo.alpha);
        EngineLoop.Run(1.5f);
        Assert.Equal(0f, logo.alpha);
        Assert.Equal(1, loaded);
        Assert.True(Loader.IsDone);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(GameManager.GameState.Game, GameManager.Instance.CurrentState);

        int before = SessionStarts();
        // Two pause and resume pairs add only one session_start, so a quick resume is not counted
        // as a new session each time.
        for (int i = 0; i < 2; i++)
        {
            EngineLoop.SendApplicationMessage("OnApplicationPause", true);
            EngineLoop.SendApplicationMessage("OnApplicationPause", false);
        }
        Assert.Equal(before + 1, SessionStarts());
    }

    [Fact]
    public void UpdatePopupReportsOneResultAfterItHides()
    {
        SceneManager.LoadScene(0);
        EngineLoop.Run(0.5f);
        Click("AppUpdateNotifyPopupView(Clone)/BTN_Update");
        EngineLoop.Run(2.5f);
        var results = new List<AppUpdateNotifyManager.EResult>();
        AppUpdateNotifyManager.ShowPopup(results.Add);
        AppUpdateNotifyManager.ShowPopup(results.Add);
        // The first call opens the popup with no result yet, and the second is answered at once
        // with AlreadyShowing.
        Assert.Equal(new[] { AppUpdateNotifyManager.EResult.AlreadyShowing }, results);

        Click("AppUpdateNotifyPopupView(Clone)/BTN_NotNow");
        Click("AppUpdateNotifyPopupView(Clone)/BTN_Update"); // during the hide: dropped
        Assert.Single(results);
        EngineLoop.Run(0.5f);
        // The Not Now result arrives only once the hide has finished, 0.5 s later.
        Assert.Equal(new[] { AppUpdateNotifyManager.EResult.AlreadyShowing, AppUpdateNotifyManager.EResult.NotNow }, results);
        Assert.False(AppUpdateNotifyManager.IsVisiblePopup);
        Assert.Null(GameObject.Find("AppUpdateNotifyPopupView(Clone)"));
    }

    [Fact]
    public void AfterNotNowTheInfoCanvasWaitsInTheGameSceneForAnAnswer()
    {
        var urls = new List<string>();
        // The URL that gets opened is captured from the log message starting with OpenURL.
        Application.logMessageReceived += (text, _, _) => { if (text.StartsWith("OpenURL")) urls.Add(text); };
        SceneManager.LoadScene(0);
        EngineLoop.Run(1f);
        Click("AppUpdateNotifyPopupView(Clone)/BTN_NotNow");
        EngineLoop.Run(5f);
        // After Not Now the game scene still loads.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Click("CanvasMixedAppUpdate(Clone)/_updateButton");
        EngineLoop.Step(1f / 60f);
        // The update button opens this app's store page by its identifier and removes the canvas.
        Assert.Equal(new[] { "OpenURL market://details?id=" + Application.identifier }, urls);
        Assert.Null(GameObject.Find("CanvasMixedAppUpdate(Clone)"));
    }

    [Fact]
    public void ChosenLanguageIsKeptAcrossARestart()
    {
        SceneManager.LoadScene(0);
        // A fresh install starts in English with no language chosen.
        Assert.Equal(SystemLanguage.English, App.Language);
        Assert.False(App.IsChangedLanguage);
        App.Language = SystemLanguage.Korean;
        Assert.True(App.IsChangedLanguage);
        Restart();
        Assert.Equal(SystemLanguage.Korean, App.Language);
    }
}
