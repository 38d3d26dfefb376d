/*
 * Drives an emergency-room nurse who pushes beds. She is handed a bed (GetAttach), wheeled to a
 * delivery or return zone (DeliverBed, ReturnBed) and released (RemoveAttach). IsTransferring is
 * the busy flag shared by these steps: CommandNurse and DeliverBed set it, and RemoveAttach clears
 * it. While it is false and she is idle and not working, Update puts her back at her post. When
 * the ER is upgraded, her post path is taken from the repair-station point whose object name sorts
 * first. OnErUpgrade reads the station container that Start looks up.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lanlezo.Core;
using UnityEngine;

public class NurseERControl : NurseAIControl
{
    /// <summary>
    /// Parent transform that a bed is re-parented to and tweened into while she pushes it.
    /// </summary>
    [SerializeField] private Transform _attachSlot;
    private GameObject _attachBed;
    private PatientControl _patientOnAttachBed;
    private BedDeliverZone _bedDeliveryZone;
    private BedReturnZone _bedReturnZone;
    [SerializeField] private Person _person;
    [SerializeField] private NurseAction _action;
    [SerializeField] private GameObject _button;
    /// <summary>
    /// Stays true from CommandNurse or DeliverBed until RemoveAttach. While it is true, Update does
    /// not send her back to her post.
    /// </summary>
    public bool IsTransferring;
    public Person Person => _person;
    public NurseAction Action => _action;
    public GameObject Button => _button;
    public Bed Zone { get; set; }
    public GameObject AttachBed => _attachBed;

    public PatientControl PatientOnAttachBed => _patientOnAttachBed;

    public BedDeliverZone BedDeliverZone
    {
        set => _bedDeliveryZone = value;
    }

    public BedReturnZone BedReturnZone
    {
        set => _bedReturnZone = value;
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled nurse does not react to the
        // upgrade event.
        TriggerUnlockController.OnErUpgradeOneTime += OnErUpgrade;
    }

    void OnDisable()
    {
        TriggerUnlockController.OnErUpgradeOneTime -= OnErUpgrade;
    }

    void OnErUpgrade()
    {
        List<RepairStation> stations = new List<RepairStation>();
        for (int i = 0; i < _stationSpawner.transform.childCount; i++)
        {
            _stationSpawner.transform.GetChild(i).TryGetComponent(out RepairStation station);
            stations.Add(station);
        }

        stations.Sort((a, b) => a.Index.CompareTo(b.Index));
        List<Transform> points = new List<Transform>();
        for (int i = 0; i < _stationSpawner.transform.childCount; i++)
        {
            points.Add(_stationSpawner.transform.GetChild(i));
        }
        // Points are ordered by object name with string comparison; for example, children named
        // "B" and "A" put "A" first. The path is taken from that first point's "RepairNursePath"
        // child.
        points.Sort((a,b) => a.name.CompareTo(b.name));
        _movement.PathCreator = points[0].Find("RepairNursePath").GetComponent<PathCreation.PathCreator>();
    }
    private IEnumerator WaitUpdateTargetPos()
    {
        // The agent stays off for 0.2 s while the target position is set. It is turned back on
        // before the target is updated and, if she is working, before her destination is set to
        // her station.
        _navMeshAgent.enabled = false;
        _movement.SetTargetPos(true);
        yield return new WaitForSeconds(0.2f);
        _navMeshAgent.enabled = true;
        _movement.UpdateTargetPos();
        if (IsWorking)
            _movement.SetAgentDes(_station.transform);
    }
    
    protected override void Start()
    {
        base.Start();
        _navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _moveableControl = GetComponent<MoveableControl>();
        _movement = GetComponent<Movement>();
        _speedInfo = _speed.Speed(SpeedType.ER_NURSE);
        _stackLimitInfo = _capacity.Capacity(CapacityType.NURSE_MED);
        _animationControl = GetComponent<NurseAnimationControl>();
        _gettingPaid.Owner = gameObject;

        // Looked up by hierarchy path. OnErUpgrade reads this container, so it only has what it
        // needs once Start has run.
        _stationSpawner = GameObject.Find("ER/RepairStations").transform;
        _bed = NurseManager.Instance.Bed;
        // Not awaited: Start returns before the 0.2 s delay ends.
        StartCoroutine(WaitUpdateTargetPos());
        SetWorkSpeed(NursesSpecialIncrease());
    }

    /// <summary>
    /// She is the ER's, never free for the ward's beds.
    /// </summary>
    protected override void AddFreeNurse()
    {
    }

    protected override void Update()
    {
        base.Update();
        // This holds on every frame these flags stay so, so her position is reset each frame until
        // she starts work or a transfer.
        if (IsIdle && !IsWorking && !IsTransferring)
            ReturnToPost();
    }

    public override void ReturnToPost()
    {
        base.ReturnToPost();
        _animationControl.ReturnIdle();
        // She is placed at the exit point when she is absent, when the center menu is pointed at,
        // or when the ER has zero nurse points; otherwise she goes to her post. Both are direct
        // jumps, not walks.
        if (IsAbsent || MenuManager.IsPointedCenterMenu ||
            NursesPointsRightMenu.Instance.Points[ManagerArea.ER] == 0)
        {
            transform.position = _movement.ExitPos;
            transform.rotation = _movement.ExitPointTrans.rotation;
        }
        else
        {
            transform.position = _movement.TargetPos;
            transform.rotation = _movement.TargetPointTrans.rotation;
        }
        
    }

    /// <summary>
    /// She is sent on a transfer for a bed of this type, and is busy until it is done.
    /// </summary>
    public void CommandNurse(Target type)
    {
        // Also switches on the NurseAction component; RemoveAttach switches both off again.
        IsTransferring = true;
        _action.enabled = true;
    }

    public void FinishTreatment()
    {
        _animationControl.EnableTreatAnimation();
    }

    protected override void StopMove()
    {
        base.StopMove();
        // The transfer animation plays only once she has stopped with a patient on the bed.
        if (PatientOnAttachBed != null && !_movement.IsMoving)
        {
            _animationControl.EnableTransferAnimation();
        }
    }

    void StartAttaching()
    {
        _animationControl.EnableTransferAnimation();
    }

    public void GetAttach(GameObject attachment)
    {
        StartAttaching();
        _attachBed = attachment;
        StartCoroutine(AlignAttachmentToNurse(_attachBed));
    }

    IEnumerator AlignAttachmentToNurse(GameObject obj)
    {
        // Only the bed's yaw is kept, so it is level before it is parented to the slot. Both
        // tweens then run for 0.5 s in local space.
        obj.transform.rotation = Quaternion.Euler(0, obj.transform.rotation.eulerAngles.y, 0);
        obj.transform.parent = _attachSlot;
        obj.transform.DOLocalMove(new Vector3(0f, 0.025f, 0.1815f), 0.5f).SetEase(Ease.Linear);
        obj.transform.DOLocalRotate(Vector3.zero, 0.5f).SetEase(Ease.Linear);
        // A patient set earlier through SetPatientOnAttachment is parented to the bed so it moves
        // with it. SetPatientOnAttachment must be called before GetAttach for that to happen.
        if (_patientOnAttachBed != null)
            _patientOnAttachBed.transform.parent = _attachBed.transform;
        yield return YieldCache.WaitForSeconds(0.3f);
        // Runs at 0.3 s, while the 0.5 s tweens are still going. If DeliverBed or ReturnBed calls
        // StopAllCoroutines within those 0.3 s, this coroutine ends before this step.
        obj.GetComponentInChildren<PathCreation.PathCreator>().enabled = true;
    }

    public void SetPatientOnAttachment(PatientControl patient)
    {
        _patientOnAttachBed = patient;
    }

    public void DeliverBed()
    {
        IsTransferring = true;
        _movement.EnableTransferMode(true);
        // Unlike ReturnBed, there is no null check here: the delivery zone must be set through
        // BedDeliverZone first.
        _bedDeliveryZone.TriggerAttachmentParkingQuest();
        _moveableControl.OnJoystickEvent(false);
        _movement.Target = _bedDeliveryZone.transform;
        _movement.SetAgentDes(_bedDeliveryZone.transform);
        // Stops every coroutine this component runs, including the bed alignment and the delayed
        // setup started in Start.
        StopAllCoroutines();
    }

    IEnumerator AlignNurseToZone()
    {
        yield return 0;
        float waitFrames = 5;
        while (waitFrames > 0)
        {
            // Lerping with 10 × deltaTime closes part of the gap each frame. At 60 fps that is
            // about a sixth, so after the 5 frames about 60 % of the distance is covered, not all
            // of it.
            transform.position =
                Vector3.Lerp(transform.position, _bedDeliveryZone.transform.position, 10 * Time.deltaTime);
            transform.rotation =
                Quaternion.Lerp(transform.rotation, _bedDeliveryZone.transform.rotation, 10 * Time.deltaTime);
            waitFrames--;
            yield return null;
        }
    }

    public void ReturnBed()
    {
        if (_bedReturnZone == null)
            return;
        _movement.EnableTransferMode(true);
        _moveableControl.OnJoystickEvent(false);
        _movement.Target = _bedReturnZone.transform;
        _movement.SetAgentDes(_bedReturnZone.transform);
        _bedReturnZone.TriggerAttachmentContainerQuest();
        StopAllCoroutines();
    }

    public void RemoveAttach()
    {
        _movement.EnableTransferMode(false);
        _moveableControl.OnJoystickEvent(true);
        // Only the reference is dropped; the bed's parent is not changed here.
        _attachBed = null;
        _animationControl.DisableTransferAnimation();
        IsTransferring = false;
        _action.enabled = false;
    }

    IEnumerator DelayStopTransferring(float seconds)
    {
        // After the delay, joystick control comes back and, if she has no work, she is sent to her
        // post.
        yield return YieldCache.WaitForSeconds(seconds);
        _moveableControl.OnJoystickEvent(true);
        if (!IsWorking)
            ReturnToPost();
    }
}
