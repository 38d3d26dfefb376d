/*
 * Loads a scene by name or build index in single mode, replacing the currently loaded scenes.
 */
using UnityEngine.SceneManagement;

namespace Lanlezo.Util
{
	public class SceneUtil
	{
		public static void LoadSceneCompletely(string name)
		{
			SceneManager.LoadScene(name);
		}

		public static void LoadSceneCompletely(int idx)
		{
			SceneManager.LoadScene(idx);
		}

		private static void CancelDontDestroyObject()
		{
		}
	}
}
