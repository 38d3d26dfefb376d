using UnityEngine;

/// <summary>
/// The level's run: it has started once the scene's first frame has run.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public bool LevelHasStarted { get; private set; }

    private void Start()
    {
        LevelHasStarted = true;
    }
}
