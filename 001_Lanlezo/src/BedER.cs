using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class BedER : Bed
{
    public PatientER CurrentPatientER;
    
    [SerializeField] private Transform _eRStop;
    [SerializeField] private Transform _eRTurn;
    [SerializeField] private Transform _eRBedPos;
    [SerializeField] private GameObject _eRBedCollider;
    
    [SerializeField] private bool _hasCorpse;
    
    [SerializeField] private DeathTimer _deathTimer;

    [SerializeField] private GameObject _crossIcon;
    [SerializeField] private GameObject _cleanIcon;
    
    [SerializeField] private ParticleSystem _cleanFinishVFX;
    [SerializeField] private UnityEvent _unlockActions;

    public Transform ERStop => _eRStop;
    public Transform ERTurn => _eRTurn;
    public Transform ERBedPos => _eRBedPos;
    public GameObject ERBedCollider => _eRBedCollider;
    
    public bool HasCorpse => _hasCorpse;

    /// <summary>
    /// The bed stands in the ER (not pulled out or carried away).
    /// </summary>
    public bool canUseBed = true;

    public DeathTimer DeadTimer => _deathTimer;

    private Bed _designatedBed;

    /// <summary>
    /// The ward bed the treated patient is taken to: a free one is claimed once the bed is pulled
    /// out, and let go when the bed is back.
    /// </summary>
    public Bed DesignatedBed
    {
        get
        {
            if (canUseBed) _designatedBed = null;
            else if (_designatedBed == null && PatientManager.Instance.BedCheck())
                _designatedBed = PatientManager.Instance.GetFreeBed();
            return _designatedBed;
        }
    }

    public bool AttachingPatient { get; set; }
    

    private void Awake()
    {
        InitBed();
    }

    /// <summary>
    /// The ER bed takes the ambulance's patients only: unlike a ward bed it is not offered to the
    /// patient manager.
    /// </summary>
    private void Start()
    {
        _deathTimer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every enable, not only the first, including when AttachBed reactivates the bed.
    /// </summary>
    private void OnEnable()
    {
        _unlockActions?.Invoke();
    }


    protected override void InitBed()
    {
        base.InitBed();
        
        _deathTimer.DeathInit(this);
        _deathTimer.ObjectInit(transform);
    }

    public override void SetCurrentPatient(PatientControl patient)
    {
        base.SetCurrentPatient(patient);

        // While a corpse lies here, the incoming patient is taken as the dead body: hidden, sent
        // back to the dead-patient pool, and CurrentPatientER keeps its previous value. The cast
        // throws if it isn't a DeadPatientER.
        if (_hasCorpse)
        {
            _hasCorpse = false;
            _crossIcon.SetActive(false);
            _cleanIcon.SetActive(false);
            CurrentPatient.gameObject.SetActive(false);
            
            DeadPatientPool.Instance.AddObj((DeadPatientER)CurrentPatient);
            return;
        }
        
        // Throws if a living patient isn't a PatientER.
        CurrentPatientER = (PatientER)CurrentPatient;

        CurrentPatientER.SetCrossIcon(_crossIcon);
        CurrentPatientER.SetCleanIcon(_cleanIcon);
    }

    /// <summary>
    /// Requires CurrentPatient to be a DeadPatientER.
    /// </summary>
    public void SetCorpse()
    {
        _hasCorpse = true;

        ((DeadPatientER)CurrentPatient).BedWillBeSizeUp();
        _crossIcon.SetActive(true);

        _deathTimer.gameObject.SetActive(true);
    }

    public void SetBedClean()
    {
        _hasCorpse = false;

        _crossIcon.SetActive(false);

        // The timer is stopped only while it is active; an inactive timer is left alone.
        if (_deathTimer.isActiveAndEnabled) _deathTimer.DeactivateTimer();
        _cleanIcon.SetActive(true);
        
        DeadPatientPool.Instance.ResetDeadPatient(gameObject.transform);
    }

    public void PlayBedCleanVFX()
    {
        _cleanFinishVFX.Play();
    }

    public void StopDoingTreatment() => _bedZone.PlayerLeft();

    /// <summary>
    /// The bed is pulled out of its place for a nurse to take: it can't be used until it is back.
    /// </summary>
    public void PullBedOut(Bed bed, System.Action onPulledOut)
    {
        canUseBed = false;
        _eRBedCollider.SetActive(false);
        onPulledOut?.Invoke();
    }

    /// <summary>
    /// A free nurse may be sent to the bed again.
    /// </summary>
    public void StartNurseProcessBed(Bed bed) => bed.AssignedNurse = null;

    public void EnableWaypoint()
    {
        if (_optionalArrow != null) _optionalArrow.SetActive(true);
    }

    public void SetBed(Bed bed) => canUseBed = true;

    /// <summary>
    /// A critical patient's bed goes out: her alert button is no longer needed.
    /// </summary>
    public void CriticBedOut(BedER bed, GameObject button) => button.SetActive(false);

    public void PatientFinishDying()
    {
        ((DeadPatientER)CurrentPatient).AnimationCross(true);

        _deathTimer.SetDeathTimerToPower(2f, 7f);
    }
}
