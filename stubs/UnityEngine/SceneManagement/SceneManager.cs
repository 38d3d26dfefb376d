// Stand-in for UnityEngine.SceneManagement: LoadScene runs the scene builder the host registered under that index or
// name (stand-in API: SceneManager.Register). Objects marked DontDestroyOnLoad survive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public sealed class Scene
    {
        internal static readonly Scene DontDestroy = new Scene("DontDestroyOnLoad", -1);
        internal static readonly Scene Assets = new Scene("Assets", -1);

        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public GameObject[] GetRootGameObjects()
            => GameObject.All.Where(g => g && g.transform.parent == null && g.sceneField == this).ToArray();
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> Builders = new List<(string, Action)>();
        private static Scene _active = new Scene("Untitled", -1);

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in API: the host registers the builder of the scene at the next build index.</summary>
        public static void Register(string name, Action build) => Builders.Add((name, build));

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, null);

        public static void LoadScene(string sceneName) => LoadScene(Builders.FindIndex(b => b.name == sceneName), sceneName);

        private static void LoadScene(int index, string name)
        {
            if (index < 0 || index >= Builders.Count)
                throw new ArgumentException("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
            // Unity finishes a LoadScene in the next frame. This stub loads at once outside a
            // step, and at the end of the frame inside one.
            if (EngineLoop.InStep) EngineLoop.EndOfFrame += () => Load(index);
            else Load(index);
        }

        private static void Load(int index)
        {
            foreach (GameObject root in _active.GetRootGameObjects()) EngineLoop.DestroyNow(root);
            _active = new Scene(Builders[index].name, index);
            using (EngineLoop.DeferAwake())
            {
                Builders[index].build();
            }
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            _active = new Scene("Untitled", -1);
            sceneLoaded = null;
        }
    }
}
