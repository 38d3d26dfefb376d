/*
 * Drives one hospital patient from arrival to leaving: it walks with a NavMeshAgent, sits on a
 * chair, lies on a bed, is treated, pays, and goes home or to the pharmacy. InitPatient (through
 * ReInit) resets looks and state, rolls the fee and leaves the agent off. SetTarget then starts a
 * walk, and Update waits for arrival and branches on the target's layer into aligning, GetOnBed,
 * GetOnChair or walking back to the reception desk. Bed and chair steps run as coroutines and
 * DOTween sequences, several reached through PatientAnimControl. The fields _target, _bed, _chair,
 * _isMoving and _isOnChair are shared by all these paths, so each step relies on the one before
 * having set them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

/// <summary>
/// Unity adds a NavMeshAgent alongside this component, so _navMeshAgent always has one to
/// reference.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class PatientControl : MonoBehaviour
{
    [SerializeField]
    protected NavMeshAgent _navMeshAgent;
    [SerializeField]
    protected Animator _anim;
    [SerializeField]
    private Transform _target;
    /// <summary>
    /// Used as a 1-based slot: GetOnBed reads BedTargetPositions[PatientNum - 1], and the skin
    /// picker is given the same number.
    /// </summary>
    [NonSerialized]
    public int PatientNum;
    protected Illness _illness;
    public Illness PatientIllness
    {
        get
        {
            return _illness;
        }
    }
    /// <summary>
    /// Where the alert camera looks to show this patient.
    /// </summary>
    public Transform PatientArrivalTarget => transform;
    /// <summary>
    /// The deliver zone the patient's bed stands in, if any.
    /// </summary>
    public BedDeliverZone CurrentZone { get; set; }
    public bool IsInAnyDeliverZone => CurrentZone != null;
    /// <summary>
    /// True from SetTarget until StopMove. Update checks for arrival only while it is set, and
    /// MoveOn waits on it.
    /// </summary>
    private bool _isMoving;
    /// <summary>
    /// This is a manual velocity per second that FixedUpdate applies only while the agent is off.
    /// The BowlChair steps of TurnToAlignWithTarget set it and clear it.
    /// </summary>
    private Vector3 _velocity;
    /// <summary>
    /// The bed this patient holds. SetBed sets it; ReInit, FinishGetOutOfBed and the second-illness
    /// switch in IdleToLie clear it.
    /// </summary>
    protected Bed _bed;
    protected Chair _chair;
    /// <summary>
    /// The fee rolled by SetMoney. FinishGetOffChair pays it to the player, and FinishGetOnBed
    /// branches on whether it is above zero.
    /// </summary>
    private int _money;
    [SerializeField]
    private ParticleSystem _healVFX;
    [SerializeField]
    private ParticleSystem _illVFX;
    [SerializeField]
    private GameObject[] _illObjects;
    [SerializeField]
    private GameObject _medBag;
    [SerializeField]
    protected GameObject _meshBase;
    [SerializeField]
    protected GameObject _meshHealed;
    [SerializeField]
    private Renderer[] _skinRenderers;
    [SerializeField]
    private PatientSkinPicker _skinPicker;
    [SerializeField]
    private MoneyData _moneyData;
    private bool _turnToReception;
    private ReceptionDesk _receptionDesk;

    public int Money
    {
        get
        {
            return _money;
        }
    }
    /// <summary>
    /// GetOnChair sets this true; FinishGetOffChair's callback sets it false half a second later.
    /// MoveOn waits on it before walking away.
    /// </summary>
    protected bool _isOnChair;

    public bool IsOnChair
    {
        get
        {
            return _isOnChair;
        }
    }
    private bool _isFirstPatient;

    public bool IsFirstPatient
    {
        get
        {
            return _isFirstPatient;
        }
        set
        {
            _isFirstPatient = value;
        }
    }
    private bool _isMultipleTreated;
    private Illness _surgery;

    /// <summary>
    /// Set for a patient who goes to the reception desk as soon as it arrives.
    /// </summary>
    [NonSerialized]
    public bool isReceptionTime;
    [NonSerialized]
    public int illnessIndex;
    [NonSerialized]
    public int surgeryIllnessIndex;
    /// <summary>
    /// The kind of equipment the patient goes to next.
    /// </summary>
    [NonSerialized]
    public string NextEquipmentType;

    /// <summary>
    /// Raised when the player has checked the patient in at the reception desk.
    /// </summary>
    public Action OnReceptionOccurred;

    /// <summary>
    /// Raised when the patient leaves its bed free.
    /// </summary>
    public Action ExitFree;

    public bool IsMultipleTreated
    {
        get
        {
            return _isMultipleTreated;
        }
        set
        {
            _isMultipleTreated = value;
        }
    }

    /// <summary>
    /// Readies the patient for a new illness. For a schizophrenia illness, it picks the parent
    /// matching the target type: the grid's Bed transform, or the ultrasound/MRI manager for both
    /// of those. On that parent's children, only used TargetControls get HideVFX(true);
    /// DisablePatient later calls HideVFX(false) on every child.
    /// </summary>
    public virtual void InitPatient(Illness illness)
    {
        ReInit();
        _illness = illness;
        // The agent stays off until SetAttributes, ActivateNavMeshAgent or SetTarget turns it on.
        _navMeshAgent.enabled = false;
        if (illness is SchizophreniaIllness)
        {
            Transform daddy;
            if (_illness.TargetType == Target.Bed)
            {
                daddy = GridManager.Instance.TransformList[_illness.TargetType];
            }
            else if (_illness.TargetType == Target.Ultra)
            {
                daddy = UltraMRIManager.Instance.transform;
            }
            else if (_illness.TargetType == Target.MRI)
            {
                daddy = UltraMRIManager.Instance.transform;
            }
            else
            {
                daddy = null;
            }
            for (int i = 0; i < daddy.transform.childCount; i++)
            {
                // Each child of the chosen parent must hold a TargetControl somewhere below it.
                TargetControl targetControl = daddy.transform.GetChild(i).GetComponentInChildren<TargetControl>();
                if (targetControl.IsUsed)
                {
                    targetControl.HideVFX(true);
                }
            }
        }
        // The fee is rolled after _illness is set, because SetMoney picks its range by illness
        // type.
        SetMoney();
    }

    /// <summary>
    /// Returns the patient to its unhealed look: ill VFX and objects on, healed mesh and med bag
    /// off, bed and chair links dropped, skin picked again and the Animator rebound to its
    /// defaults.
    /// </summary>
    protected void ReInit()
    {
        // Layer 10 gets the tag Elect and every other layer gets Respiratory. GetPatientFromPool
        // reads this tag to choose an ER pool.
        tag = gameObject.layer == 10 ? "Elect" : "Respiratory";
        // 120 is restored here because TurnToAlignWithTarget raises the turn speed to 720.
        _navMeshAgent.angularSpeed = 120f;
        _isOnChair = false;
        _isMoving = false;
        _velocity = Vector3.zero;
        _bed = null;
        _chair = null;
        _healVFX.Stop();
        _illVFX.Play();
        for (int i = 0; i < _illObjects.Length; i++)
        {
            _illObjects[i].SetActive(true);
        }
        _medBag.SetActive(false);
        _meshBase.SetActive(true);
        _meshHealed.SetActive(false);
        _skinPicker.PickSkin(PatientNum);
        _anim.Rebind();
    }

    public void SetReceptionDesk(ReceptionDesk receptionDesk)
    {
        _receptionDesk = receptionDesk;
    }

    public void SetSurgery(Illness surgery)
    {
        _surgery = surgery;
    }

    public void SetSkinMaterial(bool isSurgery = false)
    {
        _skinPicker.PickSkin(PatientNum);
    }

    /// <summary>
    /// Readies a new patient to walk (InitPatient leaves the agent off).
    /// </summary>
    public void SetAttributes()
    {
        ActivateNavMeshAgent();
    }

    public void MoveToReception()
    {
        SetTarget(_receptionDesk.transform);
    }

    /// <summary>
    /// The patient waits where it is until a reception desk calls it; being checked in and leaving its
    /// bed move the chair queue on, as for the first patient.
    /// </summary>
    public void MoveToIdleQueue()
    {
        OnReceptionOccurred += PatientManager.Instance.NextInChairQueue;
        ExitFree += PatientManager.Instance.NextInChairQueue;
        ReceptionDesk.IdleQueue.Add(this);
    }

    /// <summary>
    /// The patient's turn has come: it leaves its chair (paying) or gives up the one it was walking to,
    /// then goes to the free bed, lies down and waits for its treatment.
    /// </summary>
    public void MoveToNextFreeChair()
    {
        Bed bed = PatientManager.Instance.GetFreeBed();
        // MoveOn walks the patient to the bed's PatientStart and, on arrival, hands it to that
        // bed.
        StartCoroutine(MoveOn(bed.PatientStart, bed));
    }

    /// <summary>
    /// The patient leaves the chair queue for the surgery room.
    /// </summary>
    public void StartSurgeryProcess()
    {
        // With no bed, MoveOn ends right after setting the target, so there is no arrival step for
        // this walk.
        StartCoroutine(MoveOn(SurgeryManager.Instance.transform, null));
    }

    /// <summary>
    /// Leaves any chair before walking. A seated patient runs GetOffChair, and the wait lasts until
    /// FinishGetOffChair's callback clears _isOnChair, about 1.5 s in all (1 s delay plus 0.5 s). A
    /// patient that had only reserved a chair frees it at once.
    /// </summary>
    private IEnumerator MoveOn(Transform target, Bed bed)
    {
        if (_isOnChair)
            GetOffChair();
        else if (_chair != null)
            _chair.FreeChair();
        yield return new WaitWhile(() => _isOnChair);
        // Cleared here for the reserved-chair branch; the seated branch's callback clears it
        // itself.
        _chair = null;
        SetTarget(target);
        if (bed == null)
            yield break;
        // Update clears _isMoving on arrival, which ends this wait.
        yield return new WaitWhile(() => _isMoving);
        // The bed is given the patient, which then runs its lying-down step directly.
        bed.SetCurrentPatient(this);
        _bed.GoToHospitalBump();
        FinishGetOnBed();
    }

    protected virtual void ActivateNavMeshAgent()
    {
        _navMeshAgent.enabled = true;
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, hence the +1: with a basic range of (10, 50) the
    /// roll lands in 10..50.
    /// </summary>
    private void SetMoney()
    {
        // Schizophrenia patients roll from the ER range and all others from the basic range.
        if (PatientIllness is SchizophreniaIllness)
        {
            _money = UnityEngine.Random.Range(_moneyData.ER_Min, _moneyData.ER_Max + 1);
        }
        else
        {
            _money = UnityEngine.Random.Range(_moneyData.Basic_Min, _moneyData.Basic_Max + 1);
        }
    }

    /// <summary>
    /// Takes the patient out of play. GetPatientFromPool(false) deactivates the next patient of the
    /// matching pool and puts it back at the end of that pool. For schizophrenia, every child of
    /// the matching parent then gets HideVFX(false), undoing InitPatient's call.
    /// </summary>
    public virtual void DisablePatient()
    {
        GetPatientFromPool(false);
        Transform daddy;
        if (_illness is SchizophreniaIllness)
        {
            if (_illness.TargetType == Target.Bed)
            {
                daddy = GridManager.Instance.TransformList[_illness.TargetType];
            }
            else if (_illness.TargetType == Target.Ultra)
            {
                daddy = UltraMRIManager.Instance.transform;
            }
            else if (_illness.TargetType == Target.MRI)
            {
                daddy = UltraMRIManager.Instance.transform;
            }
            else
            {
                daddy = null;
            }
            for (int i = 0; i < daddy.transform.childCount; i++)
            {
                TargetControl targetControl = daddy.transform.GetChild(i).GetComponentInChildren<TargetControl>();
                targetControl.HideVFX(false);
            }
        }
    }

    /// <summary>
    /// Moves the patient by _velocity per second only while the agent is off. The 0.0001 floor on
    /// squared length skips speeds under 0.01.
    /// </summary>
    private void FixedUpdate()
    {
        if (!_navMeshAgent.enabled && _velocity.sqrMagnitude > 0.0001f)
        {
            transform.position += _velocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Each frame, passes the agent's speed to the Animator. While a walk is under way, it branches
    /// on the target once the patient has arrived.
    /// </summary>
    protected virtual void Update()
    {
        _anim.SetFloat("Velocity", _navMeshAgent.velocity.magnitude);
        if (_isMoving)
        {
            if (DestinationReached())
            {
                StopMove();
                // An ordinary target gets an alignment step. Ordinary means not on layer 9 or 16
                // and not inside the held bed's or chair's hierarchy. SetTarget uses the same
                // test.
                if (_target.gameObject.layer != 9 && _target.gameObject.layer != 16 &&
                    (_bed == null || !_target.root.Equals(_bed.transform.root)) &&
                    (_chair == null || !_target.root.Equals(_chair.transform.root)))
                {
                    StartCoroutine(TurnToAlignWithTarget());
                }
                else if (TargetLayerCheck("Bed"))
                    GetOnBed();
                else if (TargetLayerCheck("Chair"))
                    GetOnChair();
                else
                {
                    // Reached when the target is on layer 9 or 16 or inside the held bed or chair,
                    // and is on neither the Bed nor the Chair layer. The patient is marked healed
                    // and disappeared, the old target goes to layer 9, and the patient walks back
                    // to the reception desk.
                    _medBag.SetActive(false);
                    _anim.SetBool("Healed", true);
                    PatientDisappearManager.Instance.AddDisappearedPatient(this);
                    _anim.SetBool("IsWalking", true);
                    _isMoving = true;
                    _target.gameObject.layer = 9;
                    SetTarget(_receptionDesk.transform);
                }
            }
        }
    }

    /// <summary>
    /// For a schizophrenia illness, takes the next patient from the bed pool or the shared
    /// MRI/ultrasound pool, if that pool is not empty. With isEnabled it places that patient at
    /// this one's pose, activates it with a new copy of the same illness, queues an ER patient by
    /// this patient's tag, and sends it to a target. Otherwise it only deactivates that patient. In
    /// both cases the patient goes back to the end of its pool, so the pool rotates.
    /// </summary>
    private void GetPatientFromPool(bool isEnabled)
    {
        SchizophreniaIllness schizo;
        if (_illness is SchizophreniaIllness)
        {
            schizo = _illness as SchizophreniaIllness;
            if ((_illness.TargetType == Target.Bed && GridManager.Instance.BedPatientPool.Count > 0) ||
                ((_illness.TargetType == Target.MRI || _illness.TargetType == Target.Ultra) && UltraMRIManager.Instance.MRIPatientPool.Count > 0))
            {
                PatientControl pc;
                Transform target;
                if (_illness.TargetType == Target.Bed)
                {
                    pc = GridManager.Instance.BedPatientPool.Dequeue();
                    // For a bed, the target is a child of the first sibling, chosen by Arg: Arg 2
                    // picks the third child.
                    target = _target.transform.parent.GetChild(0).GetChild(schizo.Arg);
                    pc.transform.GetChild(0).GetChild(1).GetChild(schizo.Arg % gameObject.transform.GetChild(0).GetChild(1).childCount);
                }
                else
                {
                    pc = UltraMRIManager.Instance.MRIPatientPool.Dequeue();
                    target = _target.transform;
                    // Turns back on every disabled SkinnedMeshRenderer under this patient's
                    // GetChild(0).GetChild(1) group.
                    for (int i = 0; i < gameObject.transform.GetChild(0).GetChild(1).childCount; i++)
                    {
                        SkinnedMeshRenderer smr = gameObject.transform.GetChild(0).GetChild(1).GetChild(i).GetComponent<SkinnedMeshRenderer>();
                        if (smr.enabled == false)
                            smr.enabled = true;
                    }
                }
                if (isEnabled)
                {
                    pc.transform.position = transform.position;
                    pc.transform.rotation = transform.rotation;
                    pc.gameObject.SetActive(isEnabled);
                    pc.InitPatient(new SchizophreniaIllness(schizo.Type, schizo.TargetType, schizo.Arg));
                    if (pc is PatientER)
                    {
                        PatientER newPatientER = pc as PatientER;
                        // This patient's tag, set in ReInit from its layer, decides which ER pool
                        // receives the new patient.
                        if (tag.Equals("Respiratory"))
                        {
                            GridManager.Instance.PatientRespPool.Enqueue(newPatientER);
                        }
                        else
                        {
                            GridManager.Instance.PatientElectPool.Enqueue(newPatientER);
                        }
                        newPatientER.ActivateNavMeshAgent();
                    }
                    pc.SetReceptionDesk(GridManager.Instance.ReceptionDesk);
                    pc.SetTarget(target);
                    pc._turnToReception = true;
                }
                else
                {
                    pc.gameObject.SetActive(isEnabled);
                }
                if (schizo.TargetType == Target.Bed)
                    GridManager.Instance.BedPatientPool.Enqueue(pc);
                else if (schizo.TargetType == Target.MRI || schizo.TargetType == Target.Ultra)
                    UltraMRIManager.Instance.MRIPatientPool.Enqueue(pc);
            }
        }
    }

    /// <summary>
    /// Starts a walk toward the target, or acts at once when the target is on layer 9 or 16 or
    /// inside the held bed or chair. In that case a Bed-layer target runs GetOnBed and a
    /// Chair-layer target runs GetOnChair, with no walk.
    /// </summary>
    public void SetTarget(Transform target)
    {
        _target = target;
        _isMoving = true;
        if (_target.gameObject.layer != 9 && _target.gameObject.layer != 16 &&
            (_bed == null || !_target.root.Equals(_bed.transform.root)) &&
            (_chair == null || !_target.root.Equals(_chair.transform.root)))
        {
            // The agent is off after every stop (TurnToAlignWithTarget), so it is switched on to walk.
            _navMeshAgent.enabled = true;
            _navMeshAgent.SetDestination(_target.position);
        }
        else if (TargetLayerCheck("Bed"))
            GetOnBed();
        else if (TargetLayerCheck("Chair"))
        {
            GetOnChair();
        }
        // IsWalking is set on every path, even when no walk starts; StopMove clears it.
        _anim.SetBool("IsWalking", true);
    }

    /// <summary>
    /// Ends the walk. For a schizophrenia patient it also puts the target on layer 16, so later
    /// checks no longer treat that target as ordinary.
    /// </summary>
    private void StopMove()
    {
        _isMoving = false;
        _anim.SetBool("IsWalking", false);
        if (_illness is SchizophreniaIllness)
        {
            _target.gameObject.layer = 16;
        }
    }

    private bool TargetLayerCheck(string layerName)
    {
        // NameToLayer returns -1 for an unknown name, and no object's layer equals -1, so an
        // unknown name gives false.
        return _target.gameObject.layer == LayerMask.NameToLayer(layerName);
    }

    /// <summary>
    /// Lines the patient up with the target after arrival. For a target whose yaw is exactly 0, 90,
    /// 180 or 270, it walks a short step with a 720 turn speed, then stops, looks at the target and
    /// turns the agent off. Any other yaw only makes sure the agent is on.
    /// </summary>
    IEnumerator TurnToAlignWithTarget()
    {
        _navMeshAgent.angularSpeed = 720f;
        Vector3 relPos;
        // The yaw must match a case exactly; a yaw of 90.0001 falls to the default branch.
        switch (_target.eulerAngles.y)
        {
            case 0f:
                // With yaw 0 and scale 1, a patient at (3, 0, 5) is sent to (3, target y, 6), one
                // unit along +z. Yaw 180 uses -z, 90 uses +x and 270 uses -x.
                relPos = new Vector3(transform.position.x - _target.position.x, 0f, transform.position.z - _target.position.z + 1f * transform.localScale.x);
                _navMeshAgent.SetDestination(_target.position + relPos);
                break;
            case 180f:
                relPos = new Vector3(transform.position.x - _target.position.x, 0f, transform.position.z - _target.position.z - 1f * transform.localScale.x);
                _navMeshAgent.SetDestination(_target.position + relPos);
                break;
            case 90f:
                relPos = new Vector3(transform.position.x - _target.position.x + 1f * transform.localScale.x, 0f, transform.position.z - _target.position.z);
                _navMeshAgent.SetDestination(_target.position + relPos);
                break;
            case 270f:
                relPos = new Vector3(transform.position.x - _target.position.x - 1f * transform.localScale.x, 0f, transform.position.z - _target.position.z);
                _navMeshAgent.SetDestination(_target.position + relPos);
                break;
            default:
                if (_navMeshAgent.enabled == false)
                {
                    _navMeshAgent.enabled = true;
                    StopCoroutine(TurnToAlignWithTarget());
                }
                break;
        }
        _anim.SetBool("IsWalking", true);
        yield return new WaitUntil(DestinationReached);
        while (!DestinationReached())
        {
            yield return null;
        }
        switch (_target.eulerAngles.y)
        {
            case 0f:
            case 180f:
            case 90f:
            case 270f:
                StopMove();
                transform.LookAt(_target);
                _navMeshAgent.enabled = false;
                _anim.SetBool("IsWalking", false);
                break;
        }
        // For schizophrenia, targets named BowlChair8 or BowlChair7 get a 1.5 s slide. Its
        // velocity is the patient-target offset with one axis mirrored. For BowlChair8, a patient
        // at (2, 0, 0) and a target at (0, 0, 3) give (2, 0, 3), a move of about (3, 0, 4.5) if
        // FixedUpdate applies it the whole time.
        if (_illness is SchizophreniaIllness)
        {
            Vector3 targetVec;
            switch (_target.name)
            {
                case "BowlChair8":
                    targetVec = new Vector3(transform.position.x - _target.position.x, 0f, _target.position.z - transform.position.z);
                    _isMoving = true;
                    _velocity = targetVec;
                    yield return new WaitForSeconds(1.5f);
                    StopMove();
                    transform.LookAt(_target);
                    _velocity = Vector3.zero;
                    break;
                case "BowlChair7":
                    targetVec = new Vector3(_target.position.x - transform.position.x, 0f, transform.position.z - _target.position.z);
                    _isMoving = true;
                    _velocity = targetVec;
                    yield return new WaitForSeconds(1.5f);
                    StopMove();
                    transform.LookAt(_target);
                    _velocity = Vector3.zero;
                    break;
            }
        }
        // Every path out of this coroutine leaves the agent off.
        _navMeshAgent.enabled = false;
    }

    public void TurnToTarget(Transform target)
    {
        transform.LookAt(target.position);
    }

    /// <summary>
    /// Arrival means no path is pending, the remaining distance is within stoppingDistance + 0.2,
    /// and the agent has no path or has stopped. With stoppingDistance 0.2, a patient 0.35 away
    /// counts once still; at 0.45 it does not.
    /// </summary>
    private bool DestinationReached()
    {
        if (!_navMeshAgent.pathPending)
        {
            if (_navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance + 0.2f)
            {
                if (!_navMeshAgent.hasPath || _navMeshAgent.velocity.sqrMagnitude == 0f)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// GetOnBed may call this on several beds in turn; each call marks that bed used.
    /// </summary>
    public void SetBed(Bed bed)
    {
        _bed = bed;
        _bed.BedUsed();
    }

    /// <summary>
    /// Runs for a Bed-layer target. It copies the target's rotation, then tries the target's
    /// siblings in order and takes the first bed that is not waiting. It retargets to that bed's
    /// slot for PatientNum (PatientNum 1 takes index 0) and puts the slot on layer 9. If every bed
    /// is waiting, _bed is left on the last one tried.
    /// </summary>
    private void GetOnBed()
    {
        transform.rotation = _target.rotation;
        for (int i = 0; i < _target.parent.childCount; i++)
        {
            SetBed(_target.parent.GetChild(i).GetComponent<Bed>());
            _bed.GoToHospitalBump();
            if (!_bed.IsWaiting)
            {
                _target = _bed.BedTargetPositions[PatientNum - 1];
                _target.gameObject.layer = 9;
                break;
            }
        }
        // A patient whose illness targets Bed skips alignment; FinishGetOnBed places it through
        // GetOnBedMultiple.
        if (_illness.TargetType != Target.Bed)
        {
            StartCoroutine(TurnToAlignWithTarget());
        }
    }

    /// <summary>
    /// For Bed-target illnesses, it always takes the first sibling's bed and that bed's first slot,
    /// with no search and no PatientNum index.
    /// </summary>
    private void GetOnBedMultiple()
    {
        transform.rotation = _target.rotation;
        SetBed(_target.parent.GetChild(0).GetComponent<Bed>());
        _bed.GoToHospitalBump();
        if (!_bed.IsWaiting)
        {
            _target = _bed.BedTargetPositions[0];
            _target.gameObject.layer = 9;
        }
    }

    /// <summary>
    /// Runs as the patient lies down and again once it is treated. While the bed waits for the
    /// treatment, nothing more happens. Otherwise, a patient with money gets up healed, pays and goes
    /// home (IdleToLie). With no money the patient goes home at once, or after 2 s if dead.
    /// </summary>
    public virtual void FinishGetOnBed()
    {
        if (_illness.TargetType == Target.Bed)
            GetOnBedMultiple();
        _anim.SetBool("Awake", true);
        if (!_bed.IsWaiting)
        {
            // The callback from OnPatientTreatment receives this bed and is then cleared, so it
            // fires once.
            _onBedTreatment?.Invoke(_bed);
            _onBedTreatment = null;
            // A PatientElect hops the parent of its base mesh; other patients hop the whole
            // object.
            GameObject patientMesh = this is PatientElect ? _meshBase.transform.parent.gameObject : gameObject;
            Sequence patientJumpSequence = DOTween.Sequence();
            // A 0.25 s hop up by 0.15 and a 0.25 s drop by 0.15, both relative, so the mesh ends
            // where it began.
            patientJumpSequence.Append(patientMesh.transform.DOLocalMove(new Vector3(0f, 0.15f, 0f), 0.25f).SetRelative());
            patientJumpSequence.Append(patientMesh.transform.DOLocalMove(new Vector3(0f, -0.15f, 0f), 0.25f).SetRelative());
            patientJumpSequence.Play();
            _anim.SetBool("Awake", false);
            if (Money > 0)
            {
                if (_illness.TargetType == Target.Ultra)
                    _anim.SetBool("Ultrasound", true);
                else if (_illness.TargetType == Target.MRI)
                    _anim.SetBool("MRI", true);
                else if (_illness.TargetType == Target.Bed)
                {
                    // A Bed-target patient registers its treatment time instead of setting an
                    // animation flag.
                    PatientMultipleTreatmentManager.Instance.PatientTreatmentTimeAdd(this);
                }
                // A PatientDerma does not start IdleToLie here.
                if (!(this is PatientDerma))
                StartCoroutine(IdleToLie());
            }
            else
            {
                _bed.StopBedCoroutine();
                _bed.BedClearing();
                if (!_anim.GetBool("Died"))
                {
                    MultipleTreatmentFinished();
                    _anim.SetBool("IsGoingHome", true);
                    PatientDisappearManager.Instance.AddDisappearedPatient(this);
                    _bed.PatientOnBed = false;
                }
                else
                {
                    Sequence deadSequence = DOTween.Sequence();
                    deadSequence.AppendInterval(2f);
                    deadSequence.AppendCallback(() =>
                    {
                        MultipleTreatmentFinished();
                        _anim.SetBool("IsGoingHome", true);
                        PatientDisappearManager.Instance.AddDisappearedPatient(this);
                        _bed.PatientOnBed = false;
                    });
                    deadSequence.Play();
                }
            }
        }
    }

    /// <summary>
    /// Ends a bed stay. A dead patient waits 2 s, then leaves and frees the bed. A patient whose
    /// second illness is schizophrenia stays: it is reinitialised with that illness, its old bed is
    /// freed, and its Animator flags are cleared. Any other patient is marked healed and waits 0.9
    /// s. An ER patient then turns toward the desk, and the patient frees the bed and leaves
    /// through GoHome.
    /// </summary>
    IEnumerator IdleToLie()
    {
        if (_anim.GetBool("Died"))
        {
            MultipleTreatmentFinished();
            yield return new WaitForSeconds(2.0f);
            _anim.SetBool("IsGoingHome", true);
            PatientDisappearManager.Instance.AddDisappearedPatient(this);
            _bed.StopBedCoroutine();
            _bed.BedClearing();
            _bed.PatientOnBed = false;
        }
        else
        {
            if (_illness.SecondIllness != null)
            {
                if (_illness.SecondIllness is SchizophreniaIllness)
                {
                    PatientTreatmentManager.Instance.PatientsOnBeds.Remove(this);
                    // InitPatient's ReInit clears _bed, so the bed is kept here to be freed.
                    Bed bed = _bed;
                    InitPatient(_illness.SecondIllness);
                    bed.StopBedCoroutine();
                    bed.BedClearing();
                    bed.PatientOnBed = false;
                    _bed = null;
                    _navMeshAgent.stoppingDistance = 0.2f;
                    // StopAllCoroutines stops this coroutine too, but only at its next yield. This
                    // branch has none left, so the lines below still run; any other coroutine of
                    // this patient ends here.
                    StopAllCoroutines();
                    CountDownSingle.Instance.UpdateTimersList(this);
                    _anim.SetBool("Ultrasound", false);
                    _anim.SetBool("MRI", false);
                    _anim.SetBool("Died", false);
                    _anim.SetBool("Healed", false);
                    _anim.SetBool("Awake", false);
                    _anim.SetBool("IsGoingHome", false);
                    _anim.SetBool("IsStool", false);
                    _anim.SetBool("IsFallen", false);
                    _anim.SetBool("IsWalking", false);
                    _anim.SetTrigger("IllSwitch");
                    _anim.Rebind();
                    // Update(0f) evaluates the rebound Animator at once, not on the next frame.
                    _anim.Update(0f);
                }
                else
                {
                    _anim.SetBool("Healed", true);
                    if (_illness.TargetType == Target.Ultra)
                        _anim.SetBool("Ultrasound", false);
                    else if (_illness.TargetType == Target.MRI)
                        _anim.SetBool("MRI", false);
                    else
                        _anim.SetBool("Awake", false);
                    _anim.SetBool("IsLiedDown", true);

                    yield return new WaitForSeconds(0.9f);
                    // Only an ER patient with a desk assigned turns toward it; Unity's object
                    // check also treats a destroyed desk as absent.
                    if (this is PatientER && _receptionDesk) TurnToTarget(_receptionDesk.transform);
                    _bed.StopBedCoroutine();
                    _bed.BedClearing();
                    MultipleTreatmentFinished();
                    _anim.SetBool("IsGoingHome", true);
                    GoHome();
                    _bed.PatientOnBed = false;
                }
            }
            else
            {
                _anim.SetBool("Healed", true);
                if (_illness.TargetType == Target.Ultra)
                    _anim.SetBool("Ultrasound", false);
                else if (_illness.TargetType == Target.MRI)
                    _anim.SetBool("MRI", false);
                else
                    _anim.SetBool("Awake", false);
                _anim.SetBool("IsLiedDown", true);

                yield return new WaitForSeconds(0.9f);
                if (this is PatientER && _receptionDesk) TurnToTarget(_receptionDesk.transform);
                _bed.StopBedCoroutine();
                _bed.BedClearing();
                MultipleTreatmentFinished();
                _anim.SetBool("IsGoingHome", true);
                GoHome();
                _bed.PatientOnBed = false;
            }
        }
    }

    /// <summary>
    /// A treated patient who needs drugs queues at the open pharmacy (or waits in its reserve
    /// while the queue is full) before going home.
    /// </summary>
    private void GoHome()
    {
        // A patient with no drug need, or with the pharmacy still locked, goes straight to
        // PatientDisappearManager.
        if (!NeedDrugs() || !PharmacyManager.Instance.UnlockedPharmacy)
            PatientDisappearManager.Instance.AddDisappearedPatient(this);
        else if (PharmacyManager.Instance.PharmacyQueueFullCheck())
            PharmacyManager.Instance.AddToReserveQueue(this);
        else
            PharmacyManager.Instance.AddToPharmacyQueue(this);
    }

    public virtual void GetOutOfBed()
    {
        _anim.SetBool("Healed", true);
        _anim.SetBool("IsLiedDown", true);
    }

    /// <summary>
    /// For a patient treated more than once, clears IsMultipleTreated after PatientTreatmentManager
    /// reports the multiple treatment finished. Other patients are left as they are.
    /// </summary>
    public void MultipleTreatmentFinished()
    {
        if (IsMultipleTreated)
            StartCoroutine(FinishMultipleTreatment());
    }

    IEnumerator FinishMultipleTreatment()
    {
        yield return new WaitUntil(PatientTreatmentManager.Instance.IsMultipleTreatmentFinished);
        IsMultipleTreated = false;
    }

    /// <summary>
    /// Stops every coroutine of this patient, stands it up, frees the bed and restores
    /// stoppingDistance to 0.2 before the subclass hook runs. _bed is cleared last, so
    /// AfterGettingOutOfBed can still use it.
    /// </summary>
    public virtual void FinishGetOutOfBed()
    {
        StopAllCoroutines();
        _anim.SetBool("IsLiedDown", false);
        _anim.SetBool("IsStool", true);
        _bed.PatientOnBed = false;
        _navMeshAgent.stoppingDistance = 0.2f;
        AfterGettingOutOfBed();
        _bed = null;
    }

    /// <summary>
    /// The base hook hides both meshes and shows the med bag.
    /// </summary>
    protected virtual void AfterGettingOutOfBed()
    {
        _meshBase.SetActive(false);
        _meshHealed.SetActive(false);
        _medBag.SetActive(true);
        _anim.SetBool("IsStool", false);
    }

    public virtual void SpecialMeshAnimEvent()
    {
    }

    public virtual void BackToNormal()
    {
    }

    /// <summary>
    /// She stops where she is before she is sent on (into the pharmacy queue).
    /// </summary>
    public void Reset()
    {
        StopMove();
    }

    private bool NeedDrugs()
    {
        // Any DrugType other than Number.ZERO counts as needing drugs.
        return _illness.DrugType != Number.ZERO;
    }

    /// <summary>
    /// Sells one drug and moves the matching drug object under the patient's mesh, then switches
    /// that mesh on. ONE, TWO and THREE pick the first, second or third child of a fixed child
    /// path. The mesh is the healed mesh for a PatientDerma and the base mesh otherwise.
    /// </summary>
    public void BuyDrugs()
    {
        PharmacyManager.Instance.SellDrug();
        Transform drug = null;
        switch (_illness.DrugType)
        {
            case Number.ONE:
                drug = transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0);
                break;
            case Number.TWO:
                drug = transform.GetChild(0).GetChild(3).GetChild(0).GetChild(1);
                break;
            case Number.THREE:
                drug = transform.GetChild(0).GetChild(3).GetChild(0).GetChild(2);
                break;
        }
        drug.parent = this is PatientDerma ? _meshHealed.transform : _meshBase.transform;
        drug.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Finds the first med-bag child with no children of its own and passes it to the skin picker.
    /// If children 0 and 1 hold items and child 2 is empty, child 2 is used.
    /// </summary>
    protected virtual void SwitchSkin()
    {
        int i = 0;
        while (_medBag.transform.GetChild(i).childCount > 0)
            i++;
        _skinPicker.PickSkin(PatientNum, _medBag.transform.GetChild(i));
    }

    /// <summary>
    /// Set by OnPatientTreatment, and a later call replaces it. FinishGetOnBed runs it once, then
    /// clears it.
    /// </summary>
    private Action<Bed> _onBedTreatment;

    /// <summary>
    /// She is to be treated lying at this place of a bed, and is carried there lying.
    /// </summary>
    public void StartTreatedInBed(Transform place)
    {
        _target = place;
        _anim.SetBool("IsLiedDown", true);
    }

    /// <summary>
    /// Once she is treated in a bed (of this type), the bed is handed to the callback.
    /// </summary>
    public void OnPatientTreatment(Target type, Action<Bed> onTreated) => _onBedTreatment = onTreated;

    /// <summary>
    /// PatientDerma and PatientElect show the parent of the healed mesh; others show the healed
    /// mesh itself.
    /// </summary>
    public virtual void TurnToHealed()
    {
        if (this is PatientDerma || this is PatientElect)
            _meshHealed.transform.parent.gameObject.SetActive(true);
        else
            _meshHealed.SetActive(true);
    }

    public void SetChair(Chair chair)
    {
        _chair = chair;
        _chair.ChairUsed();
    }

    /// <summary>
    /// Copies the target's rotation, claims the Chair three parents above the target, starts the
    /// alignment step and marks the patient seated.
    /// </summary>
    private void GetOnChair()
    {
        StopCoroutine("TurnToAlignWithTarget");
        transform.rotation = _target.rotation;
        SetChair(_target.parent.parent.parent.GetComponent<Chair>());
        StartCoroutine(TurnToAlignWithTarget());
        _isOnChair = true;
    }

    /// <summary>
    /// Sets the stand-up flag, then after 1 s runs AfterGetOffChair. The base version of that
    /// restores the base mesh and calls FinishGetOffChair.
    /// </summary>
    public void GetOffChair()
    {
        _anim.SetBool("IsLiedDown", true);
        Sequence delaySequence = DOTween.Sequence();
        delaySequence.AppendInterval(1f);
        delaySequence.AppendCallback(AfterGetOffChair);
        delaySequence.Play();
    }

    /// <summary>
    /// Pays the rolled fee to the player and faces the reception desk. Half a second later it frees
    /// the chair and clears _chair and _isOnChair, which lets MoveOn continue.
    /// </summary>
    public void FinishGetOffChair()
    {
        PlayerManager.Instance.IncreaseMoney(_money);
        transform.LookAt(_receptionDesk.transform);
        _anim.SetBool("IsLiedDown", false);
        _anim.SetBool("IsStool", true);
        Sequence stopSequence = DOTween.Sequence();
        stopSequence.AppendInterval(.5f);
        stopSequence.AppendCallback(() =>
        {
            _anim.SetBool("IsStool", false);
            _chair.FreeChair();
            _chair = null;
            _isOnChair = false;
        });
        stopSequence.Play();
    }

    public virtual void AfterGetOffChair()
    {
        _medBag.SetActive(false);
        _meshBase.SetActive(true);
        _meshHealed.SetActive(false);
        FinishGetOffChair();
    }

    /// <summary>
    /// Frees the held chair, clears the sitting flag and hands the patient to
    /// PatientDisappearManager.
    /// </summary>
    public void ReturnFreeChair()
    {
        _chair.FreeChair();
        _anim.SetBool("IsSitting", false);
        PatientDisappearManager.Instance.AddDisappearedPatient(this);
    }

    /// <summary>
    /// Hides this patient's skin renderers and shows the first child of the target's first sibling.
    /// It then marks used, if not already, the TargetControl found below the ancestor six parents
    /// above the target.
    /// </summary>
    public void HideSchizoObjects()
    {
        for (int i = 0; i < _skinRenderers.Length; i++)
        {
            _skinRenderers[i].enabled = false;
        }
        _target.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
        var targetControl = _target.parent.parent.parent.parent.parent.parent.GetComponentInChildren<TargetControl>();
        if (!targetControl.IsUsed)
        {
            targetControl.UsedTrue();
        }
    }

    /// <summary>
    /// Does the same as HideSchizoObjects for a bed. The child shown is one level deeper (first
    /// sibling, its child 1, its child 0), and the TargetControl is looked up five parents above
    /// the target.
    /// </summary>
    public void HideBedSchizoObjects()
    {
        for (int i = 0; i < _skinRenderers.Length; i++)
        {
            _skinRenderers[i].enabled = false;
        }
        _target.parent.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);
        var targetControl = _target.parent.parent.parent.parent.parent.GetComponentInChildren<TargetControl>();
        if (!targetControl.IsUsed)
        {
            targetControl.UsedTrue();
        }
    }
}
