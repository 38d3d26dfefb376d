using DG.Tweening;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnlockCheck : MonoBehaviour
{
    /// <summary>
    /// Unlocked and fully unlocked are kept as two separate states.
    /// </summary>
    protected bool _isUnlocked;
    protected bool _isFullUnlocked;

    [SerializeField] protected GameObject[] _fullEnabled;
    [SerializeField] protected GameObject[] _fullDisabled;

    [SerializeField] private UnlockZone _unlockZone;
    [SerializeField] private UnlockCameraDirect _unlockCameraDirect;

    [SerializeField] private int _requirement;
    [SerializeField] private int _reqCount;
    [SerializeField] private int _mainUnlockIndexRequired;

    [SerializeField] private bool _isMainProgress;
    [SerializeField] private bool _isSubProgress;

    /// <summary>
    /// Its progression column, the stack the column drops onto (a child named "Stack010"), and the
    /// progression at which it shows.
    /// </summary>
    [SerializeField] private GameObject _column;
    public GameObject stackPosition;
    [SerializeField] private int _progressTarget;

    private string _nameKey;

    public bool IsUnlocked => _isUnlocked;
    /// <summary>
    /// UnlockZoneAnimControl reads this in Start to hide its unlock zone, so a fully unlocked area
    /// must report true by then.
    /// </summary>
    public bool IsFullUnlocked => _isFullUnlocked;
    public bool IsSubProgress => _isSubProgress;
    public int MainUnlockIndexRequired => _mainUnlockIndexRequired;
    public GameObject Column => _column;
    public int ProgressTarget => _progressTarget;
    public bool Done { get; set; }

    /// <summary>
    /// An area whose unlock zone was bought in an earlier run starts unlocked, as UnlockManager keeps it.
    /// </summary>
    private void Awake()
    {
        _isUnlocked = _unlockZone != null && UnlockManager.Instance.IsUnlocked(_unlockZone);
    }

    /// <summary>
    /// An unlock zone that fulfils this requirement turns it off.
    /// </summary>
    public void Diactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The area is bought: it counts as unlocked from now on.
    /// </summary>
    public void SetUpUnlockCheck()
    {
        _isUnlocked = true;
    }

    public void FullUnlock()
    {
    }

    public void UpdateProgress()
    {
    }

    public void RequirementUpdate()
    {
    }

    private void RequirementCheck()
    {
    }

    public void DoDirectCam()
    {
    }

    public void ReqInit()
    {
    }

    public void SetSubProgress()
    {
    }

    public void SetMainProgress()
    {
    }
}
