using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks to a bed, turns to it and starts treatment, then walks back to _startPos.
/// </summary>
public class NurseAIControl : MonoBehaviour, IUpgradeable
{
    [SerializeField] protected NavMeshAgent _navMeshAgent;
    [SerializeField] protected Animator _anim;
    [SerializeField] protected NurseAIAnimControl _nurseAIAnimControl;
    [SerializeField] protected GameObject _nurseAIMesh;
    [SerializeField] protected Transform _target;
    [SerializeField] protected bool _isMoving;
    protected Vector3 _velocity;
    protected float _treatmentSpeed;
    protected float _treatmentSpeedMultiplier;
    [SerializeField] protected Transform _startPos;
    protected bool _goingToBed;
    protected PatientControl _currentPatient;
    protected Bed _bed;
    protected Illness _illnessToTreat;

    public float TreatmentSpeedMultiplier => _treatmentSpeedMultiplier;
    public Bed Bed => _bed;
    public Illness IllnessToTreat => _illnessToTreat;

    public bool IsTreatmentAnimPlaying => _isTreatmentAnimPlaying;
    protected bool _isTreatmentAnimPlaying;

    [SerializeField] private ParticleSystem _sleepingVFX;

    // The parts the ER, transfer and med nurses move, animate and are paid with.
    [SerializeField] protected Transform _station;
    [SerializeField] protected NurseStats _speed;
    [SerializeField] protected NurseStats _capacity;
    [SerializeField] protected GettingPaid _gettingPaid;
    protected Transform _stationSpawner;
    protected Movement _movement;
    protected MoveableControl _moveableControl;
    protected NurseAnimationControl _animationControl;
    protected float _speedInfo;
    protected int _stackLimitInfo;

    /// <summary>
    /// On her way to a bed or treating at it.
    /// </summary>
    public bool IsWorking => _goingToBed || _isTreatmentAnimPlaying;

    /// <summary>
    /// Standing still with nowhere to go, away from her post.
    /// </summary>
    public bool IsIdle => !_isMoving && _target == null && !DestinationReachedPost();

    public bool IsAbsent => !isActiveAndEnabled;

    private bool DestinationReachedPost() =>
        Vector3.Distance(transform.position, _startPos.position) < _navMeshAgent.stoppingDistance + .1f;

    /// <summary>
    /// The nurses' bought speed multiplier (her own treatment speed upgrade).
    /// </summary>
    protected float NursesSpecialIncrease() => _treatmentSpeedMultiplier;

    protected void SetWorkSpeed(float multiplier)
    {
        _navMeshAgent.speed = _speedInfo * multiplier;
    }

    protected virtual void Start()
    {
        _anim.SetBool("isDriving", false);

        _anim.SetBool("isMoving", false);
        // A level applied before Start (NurseUpgradeCheck's Awake) is kept; a nurse with none starts at 1.
        if (_treatmentSpeedMultiplier == 0)
            _treatmentSpeedMultiplier = 1;
        _treatmentSpeed = _treatmentSpeedMultiplier;
        _speedInfo = GetComponent<NavMeshAgent>().speed;
        // She starts free at her post.
        AddFreeNurse();
    }

    protected virtual void FixedUpdate()
    {
        if (_goingToBed)
        {
            if (_bed != null)
                if (_bed.IsNurseAIHere == false)
                    _target = _bed.NurseAIPos;

            // _velocity is normalized, so it is zero only when the agent stands still. Here that
            // means it has stalled short of the bed and needs restarting. This relies on _bed
            // being set whenever _goingToBed is true.
            if ((_velocity == Vector3.zero) && !DestinationReached())
            {
                _target = _bed.NurseAIPos;

                _isMoving = true;
                _navMeshAgent.velocity = new Vector3(0, 0, 0);
                _navMeshAgent.isStopped = false;
            }

            if (DestinationReached())
            {
                // Clearing the path stops the agent from steering on while StopMove turns the
                // nurse and starts treatment. She is at the bed now, so this runs once.
                _navMeshAgent.ResetPath();
                _isMoving = false;
                _goingToBed = false;
                StopMove();
            }
        }
    }

    protected virtual void Update()
    {
        if (_isMoving && _navMeshAgent.isActiveAndEnabled)
        {
            _velocity = _navMeshAgent.velocity.normalized;

            _navMeshAgent.SetDestination(_target.position);
            _nurseAIMesh.transform.forward = _navMeshAgent.velocity;
        }

        // Back at her post she is free again for the next bed.
        if (_isMoving && !_goingToBed && _target == _startPos && DestinationReached())
        {
            _isMoving = false;
            _velocity = Vector3.zero;
            _anim.SetBool("isMoving", false);
            SetTarget(null);
            AddFreeNurse();
        }
    }

    /// <summary>
    /// She is free for the ward's next bed.
    /// </summary>
    protected virtual void AddFreeNurse() => PatientManager.Instance.AddFreeNurse(this);

    public void GoToPatientBed(Bed bed)
    {
        // Accepted only when _target is null and no bed trip is active. In this class _target goes
        // back to null only through SetTarget.
        if (_target != null || _goingToBed == true)
            return;

        _bed = bed;
        // She walks at the staff speed bought on the upgrade screen.
        SetWorkSpeed(UpgradeManager.Instance.StaffMoveSpeedMultiplier);
        // _isMoving stays false here. FixedUpdate sees zero velocity and no arrival, and then
        // starts the agent.
        _goingToBed = true;
        _anim.SetBool("isMoving", true);
        _sleepingVFX.Play();
    }

    /// <summary>
    /// She leaves the bed for her post.
    /// </summary>
    public virtual void ReturnToPost()
    {
        if (_bed != null)
            _bed.IsNurseAIHere = false;
        _bed = null;
        _illnessToTreat = null;
        _goingToBed = false;
        _anim.SetBool("isMoving", true);
        _target = _startPos;
        _isMoving = true;
        _navMeshAgent.velocity = new Vector3(0, 0, 0);
        _anim.SetBool("isTreating", false);
        _sleepingVFX.Stop();
    }

    protected IEnumerator TurnOutwards()
    {
        _nurseAIMesh.transform.DOLocalRotate(new Vector3(0, 0, 0), .6f);
        yield return new WaitForSeconds(.5f);
        _nurseAIMesh.transform.forward = _navMeshAgent.velocity.normalized;
    }

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    protected virtual void StopMove()
    {
        _navMeshAgent.velocity = Vector3.zero;
        _anim.SetBool("isMoving", false);
        _isMoving = false;

        if (_bed != null)
            StartCoroutine(TurnToBed(StartTreating));
        else
            ReturnToPost();
    }

    protected IEnumerator TurnToBed(System.Action afterTurningToBed)
    {
        // Treatment starts at 0.5 s, before the 0.6 s turn finishes.
        _nurseAIMesh.transform.DORotate(_bed.transform.eulerAngles, .6f);
        yield return new WaitForSeconds(.5f);
        afterTurningToBed.Invoke();
    }

    protected void StartTreating()
    {
        SetTreatmentSpeed();
        _bed.SetNurseAI(this);
        _anim.SetBool("isTreating", true);
        _isTreatmentAnimPlaying = true;
        _sleepingVFX.Stop();
    }

    protected bool DestinationReached()
    {
        // Arrival counts within stoppingDistance + 0.1, so a stopping distance of 0.5 gives 0.6.
        Vector3 destination = new Vector3(_target.position.x, _nurseAIMesh.transform.position.y, _target.position.z);

        if (_nurseAIMesh.transform.position == destination || Vector3.Distance(_nurseAIMesh.transform.position, _target.position) < _navMeshAgent.stoppingDistance + .1f)
            return true;

        return false;
    }

    public virtual void UpgradeMoveSpeed(int level)
    {
    }

    /// <summary>
    /// The patient she treats cannot wait for her: she stops and goes back.
    /// </summary>
    public void PatientAboutToDie()
    {
        _anim.SetBool("isTreating", false);
        _isTreatmentAnimPlaying = false;
        ReturnToPost();
    }

    public virtual void UpgradeTreatmentSpeed(int level)
    {
        // Level 0 gives 1, level 2 gives 1.5. The value is sent to the animator's TreatmentSpeed
        // float.
        _treatmentSpeedMultiplier = (1 + (.25f * level));
        SetTreatmentSpeed();
    }

    private void SetTreatmentSpeed()
    {
        // The staff's treatment speed bought on the upgrade screen multiplies her own.
        _treatmentSpeed = _treatmentSpeedMultiplier * UpgradeManager.Instance.StaffTreatmentSpeedMultiplier;
        _anim.SetFloat("TreatmentSpeed", _treatmentSpeed);
    }

    private void LogVersion() => Debug.Log("Version: pr_a1");
}
