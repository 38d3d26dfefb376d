using CandyCoded.HapticFeedback;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The host's part: builds the scenes as the Unity project would hold them and registers them in build order.</summary>
public static class Scenes
{
    private static bool _registered;

    public static void Register()
    {
        if (_registered) return;
        _registered = true;
        SceneManager.Register("Boot", BuildBoot);
        SceneManager.Register("Game", GameScene.Build);
    }

    /// <summary>Scene 0: what starts the program.</summary>
    private static void BuildBoot()
    {
        new GameObject("HapticFeedbackController").AddComponent<HapticFeedbackController>();
    }
}
