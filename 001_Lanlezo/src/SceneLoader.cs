using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Lanlezo.Util;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ChangeLevel(int levelToLoad)
    {
        StartCoroutine(LevelTransition(levelToLoad));
    }

    /// <summary>
    /// Requires a GameObject named "Background Music". Taking the starting volume off per second
    /// empties it in about 1 s at any level, for example 0.8 to 0; then the level's scene loads.
    /// </summary>
    private IEnumerator LevelTransition(int levelToLoad)
    {
        PlayerManager.Instance.PlayerFinishTreatment();

        // NavmeshControl.Instance.UpdateList();

        UniversalCanvas.Instance.DoTransition();

        AudioSource bgm = GameObject.Find("Background Music").GetComponent<AudioSource>();

        float currentVolume = bgm.volume;
        while (bgm.volume > 0)
        {
            bgm.volume -= currentVolume * Time.deltaTime;
            yield return null;
        }

        SceneUtil.LoadSceneCompletely(levelToLoad);

    }

    public void ToggleMap(int isOpen, System.Action callback)
    {
        StartCoroutine(MapTransition(isOpen, callback));
    }

    /// <summary>
    /// Only isOpen == 1 does anything, and it calls the callback before the 0.5 s wait.
    /// </summary>
    private IEnumerator MapTransition(int isOpen, System.Action callback)
    {
        if (isOpen == 1)
        {
            callback();
            yield return new WaitForSeconds(0.5f);
        }
    }

}
