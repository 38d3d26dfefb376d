using UnityEngine;

/// <summary>
/// The store-preview mode: zones run without the player, for recording the game.
/// </summary>
public class CanvasPreview : Singleton<CanvasPreview>
{
    [SerializeField] private bool _isPreview;

    public bool IsPreview => _isPreview;
}
