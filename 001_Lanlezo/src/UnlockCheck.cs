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

    private string _nameKey;

    public bool IsUnlocked => _isUnlocked;
    /// <summary>
    /// UnlockZoneAnimControl reads this in Start to hide its unlock zone, so a fully unlocked area
    /// must report true by then.
    /// </summary>
    public bool IsFullUnlocked => _isFullUnlocked;
    public bool IsSubProgress => _isSubProgress;
    public int MainUnlockIndexRequired => _mainUnlockIndexRequired;

    private void Awake()
    {
    }

    /// <summary>
    /// An unlock zone that fulfils this requirement turns it off.
    /// </summary>
    public void Diactivate()
    {
        gameObject.SetActive(false);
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
