using UnityEngine;

public class UniversalCanvas : MonoBehaviour
{
    /// <summary>
    /// Static, so one reference is shared by every instance and survives scene loads.
    /// </summary>
    public static UniversalCanvas Instance;
    [SerializeField] private Animator transitionCanvas;

    public bool SlideInFinished;

    private void Awake()
    {
    }

    public void DoTransition()
    {
    }

    public void DoTransitionOut()
    {
    }
}
