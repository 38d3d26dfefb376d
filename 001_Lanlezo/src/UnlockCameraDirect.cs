using DG.Tweening;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.Events;

public partial class UnlockCameraDirect : MonoBehaviour
{
    [SerializeField] private Transform _follow;
    [SerializeField] private float _orthoSizeOverride;
    [SerializeField] private float _delay;
    [SerializeField] private float _duration;
    [SerializeField] private UnityEvent _unlockAfterDelayActions;
    [SerializeField] private UnityEvent _unlockAfterActions;
    [SerializeField] private bool _activateOnEnable;

    [SerializeField] protected BoolVariable _upgradeEnabled;
    
    private UnlockCheck _unlockCheck;
    private string _nameKey;
    [SerializeField] private int _zoneNumber;

    public float Delay => _delay;
    public Transform Follow => _follow;
    public int ZoneNumber => _zoneNumber;
    public BoolVariable UpgradeEnabled => _upgradeEnabled;

    /// <summary>
    /// With _activateOnEnable set, the camera move runs every time this object is enabled, not only
    /// the first time.
    /// </summary>
    private void OnEnable()
    {
        if (_activateOnEnable)
        {
            DirectCam();
        }
    }

    public void DirectCam(bool isSub = false)
    {
    }

    /// <summary>
    /// An unlock before this one is done: the guide arrow now points here.
    /// </summary>
    public void UnlockArrow()
    {
        ArrowManager.Instance.CreateImportantArrow(transform);
    }

    /// <summary>
    /// A collected star counts towards this zone: the camera shows it.
    /// </summary>
    public void ContributeClick()
    {
        DirectCam();
    }

    public void DirectCamUpgrade(ParticleSystem upgradeVFX)
    {
    }

    /// <summary>
    /// The unlock's camera tour is skipped or over: the player has control again.
    /// </summary>
    public void ResumeGame()
    {
        PlayerManager.Instance.GiveBackControl();
    }

    /// <summary>
    /// Runs the after-delay event, then removes its runtime listeners so a later call runs none of
    /// them. RemoveAllListeners leaves Inspector-assigned listeners in place.
    /// </summary>
    private void ActionAfterDelay()
    {
        _unlockAfterDelayActions.Invoke();
        _unlockAfterDelayActions.RemoveAllListeners();
    }

    /// <summary>
    /// Same pattern for the after-unlock event.
    /// </summary>
    private void ActionAfter()
    {
        _unlockAfterActions.Invoke();
        _unlockAfterActions.RemoveAllListeners();
    }
}
