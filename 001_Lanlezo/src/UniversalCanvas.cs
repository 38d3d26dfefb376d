using UnityEngine;

public class UniversalCanvas : MonoBehaviour
{
    /// <summary>
    /// Static, so one reference is shared by every instance and survives scene loads.
    /// </summary>
    public static UniversalCanvas Instance;
    [SerializeField] private Animator transitionCanvas;

    public bool SlideInFinished;

    /// <summary>
    /// Each scene's canvas opens by sliding the cover away.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DoTransitionOut();
    }

    /// <summary>
    /// The cover slides in over the scene that is left.
    /// </summary>
    public void DoTransition()
    {
        transitionCanvas.SetTrigger("SlideIn");
    }

    public void DoTransitionOut()
    {
        transitionCanvas.SetTrigger("SlideOut");
    }
}
