/*
 * Checks that Singleton and PersistentSingleton set Instance as soon as their component is added,
 * and that only the persistent kind survives a scene reload as the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SingletonTests : EngineTest
{
    private class SceneManagerOfTest : Singleton<SceneManagerOfTest> { }

    private class PersistentManagerOfTest : PersistentSingleton<PersistentManagerOfTest> { }

    [Fact]
    public void InstanceIsSetOnAwakeAndPersistentOneSurvivesSceneLoad()
    {
        SceneManager.LoadScene(0);
        var scoped = new GameObject("Scoped").AddComponent<SceneManagerOfTest>();
        var persistent = new GameObject("Persistent").AddComponent<PersistentManagerOfTest>();
        Assert.Same(scoped, SceneManagerOfTest.Instance);
        Assert.Same(persistent, PersistentManagerOfTest.Instance);

        SceneManager.LoadScene(0);
        // A destroyed Unity object converts to false, so this proves the scoped instance went with
        // the scene.
        Assert.False(SceneManagerOfTest.Instance);
        Assert.True(PersistentManagerOfTest.Instance);
        Assert.Same(persistent, PersistentManagerOfTest.Instance);
    }
}
