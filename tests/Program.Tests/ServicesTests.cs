using System.Collections.Generic;
using System.IO;
using EpicToonFX;
using ETFXPEL;
using JalvaNix.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : EngineTest
{
    public ServicesTests()
    {
        SceneManager.LoadScene(0);
        EngineLoop.Run(0.1f);
    }

    [Fact]
    public void HelpersKeepFilesPlaySoundsSpawnEffectsAndWireButtons()
    {
        string dir = Application.persistentDataPath, file = Path.Combine(dir, "a.txt");
        BMFileIO.SaveFileToPath(file, "one");
        BMFileIO.SaveFileToPath(Path.Combine(dir, "b.txt"), "two");
        Assert.Equal("one", BMFileIO.LoadFileDataFromPath(file));
        BMFileIO.CleanFolder(dir, new List<string> { "b.txt" });
        Assert.False(File.Exists(file));
        Assert.True(File.Exists(Path.Combine(dir, "b.txt")));

        BMSoundFX sound;
        using (EngineLoop.DeferAwake())
            sound = new GameObject("Sound").AddComponent<BMSoundFX>().Set("clips", new List<AudioClip> { AudioClip.Create("hit", 44100, 1, 44100, false) });
        BMUtils.PlaySFX("hit", true, 0.5f);
        BMUtils.PlaySFX("hit", true, 0.5f); // within the window: not played again
        Assert.Single(Object.FindObjectsOfType<AudioSource>());
        Assert.True(GameObject.Find("hit-SFX").GetComponent<AudioSource>().isPlaying);
        EngineLoop.Run(1.1f);
        Assert.Null(GameObject.Find("hit-SFX"));
        BMUtils.PlaySFX("hit", true, 0.5f);
        Assert.NotNull(GameObject.Find("hit-SFX"));

        Resources.Register("Effects/Spark", EngineLoop.Prefab("Spark"));
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1, 0, 0);
        Assert.Equal(new Vector3(1, 2, 0), BMParticleFX.PlayAtLocalPos("Spark", new Vector3(0, 2, 0), parent).transform.position);

        int clicks = 0;
        var button = new GameObject("Button").AddComponent<Button>();
        BMUtils.SetupButtonsEvents(button, (UnityEngine.Events.UnityAction)(() => clicks++));
        button.Click();
        Assert.Equal(1, clicks);
        Assert.Equal(7, BMUtils.GetDataPram<int>(new Dictionary<string, object> { ["n"] = 7 }, "n"));
    }

    [Fact]
    public void EffectDemoCyclesThroughItsEffects()
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        ETFXEffectController demo;
        using (EngineLoop.DeferAwake())
        {
            demo = new GameObject("Demo").AddComponent<ETFXEffectController>();
            demo.effects = new[] { EngineLoop.Prefab("Fire"), EngineLoop.Prefab("Ice") };
            SceneTools.Add<Text>("Effect Name Text", demo);
            SceneTools.Add<Text>("Effect Index Text", demo);
        }
        var next = new GameObject("Next").AddComponent<PEButtonScript>();
        next.ButtonType = ButtonTypes.Next;
        EngineLoop.Run(0.15f);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        next.OnButtonClicked();
        EngineLoop.Run(0.15f);
        Assert.Equal("Effect Name: Ice", GameObject.Find("Demo/Effect Name Text").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Fire(Clone)"));
        demo.PreviousEffect();
        EngineLoop.Run(0.15f);
        Assert.Equal("Effect number: 1/2", GameObject.Find("Demo/Effect Index Text").GetComponent<Text>().text);
    }
}
