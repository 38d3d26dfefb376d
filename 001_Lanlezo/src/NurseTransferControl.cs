/*
 * Drives a nurse who takes a bed attachment to ER beds. GoToPatientBed hands the bed and her
 * current attachment to Movement.Transfer, GetAttach parents an attachment to her slot, and
 * DeliverBed sends her to the delivery zone. Her post is the med-nurse point. Update returns her
 * there each frame while she is idle, not working and has no patient on the attachment. A patient
 * set through SetPatientOnAttachment makes StopMove start the treat animation and turn her toward
 * the attachment.
 */
using System.Collections;
using DG.Tweening;
using Lanlezo.Core;
using UnityEngine;

public class NurseTransferControl : NurseAIControl
{
    [SerializeField] private Transform _attachSlot;
    private GameObject _attachment;
    private PatientControl _patientOnAttachment;
    private BedDeliverZone _bedDeliveryZone;
    private BedReturnZone _bedReturnZone;
    public GameObject Attachment => _attachment;

    public PatientControl PatientOnAttachment => _patientOnAttachment;

    public BedDeliverZone BedDeliverZone
    {
        set => _bedDeliveryZone = value;
    }

    public BedReturnZone BedReturnZone
    {
        set => _bedReturnZone = value;
    }

    protected override void Start()
    {
        base.Start();
        _navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _moveableControl = GetComponent<MoveableControl>();
        _movement = GetComponent<Movement>();
        _speedInfo = _speed.Speed(SpeedType.ER_NURSE);
        _movement.ResetTargetPos();
        // The target position is set and updated at once here, with the agent left on.
        _movement.SetTargetPos(true);
        _movement.UpdateTargetPos();
        // The wait point is the "Point" child of the med nurse's parent, so Nurse.MedNurse must
        // exist when Start runs.
        _movement.WaitPointControl = Nurse.MedNurse.transform.parent.Find("Point");
        SetWorkSpeed(NursesSpecialIncrease());
        _animationControl = GetComponent<NurseAnimationControl>();
        _gettingPaid.Owner = gameObject;
    }

    protected override void Update()
    {
        base.Update();
        if (IsIdle && !IsWorking && _patientOnAttachment == null)
            ReturnToPost();
    }

    public void GoToPatientBed(BedER bed)
    {
        // Passes the attachment she holds now, which stays null until GetAttach has run.
        _movement.Transfer(bed, false, _attachment, this);
    }

    public override void ReturnToPost()
    {
        base.ReturnToPost();
        _animationControl.ReturnIdle();
        if (IsAbsent || MenuManager.IsPointedCenterMenu ||
            NursesPointsRightMenu.Instance.Points[ManagerArea.ER] == 0)
        {
            transform.position = _movement.ExitPos;
            transform.rotation = _movement.ExitPointTrans.rotation;
        }
        else
        {
            // Her post is the med-nurse point rather than Movement's target position.
            transform.position = _movement.MedNursePoint.position;
            transform.rotation = _movement.MedNursePoint.rotation;
        }
    }

    protected override void StopMove()
    {
        base.StopMove();
        if (_patientOnAttachment != null && !_movement.IsMoving)
        {
            _animationControl.SetTreatAnimation(true);
            StartCoroutine(TurnToBed());
        }
    }

    protected IEnumerator TurnToBed()
    {
        yield return 0;
        // Reads _attachment, so the attachment must be set whenever a patient is on it. The turn
        // waits one frame and is then instant.
        transform.rotation = Quaternion.LookRotation(_attachment.transform.position - transform.position, Vector3.up);
    }

    public void GetAttach(GameObject attachment)
    {
        _attachment = attachment;
        StartCoroutine(AlignAttachmentToNurse(_attachment));
    }

    IEnumerator AlignAttachmentToNurse(GameObject obj)
    {
        // Only the yaw is kept before parenting. The attachment's PathCreator is switched on 0.3 s
        // in, while the 0.5 s tweens are still running.
        obj.transform.rotation = Quaternion.Euler(0, obj.transform.rotation.eulerAngles.y, 0);
        obj.transform.parent = _attachSlot;
        obj.transform.DOLocalMove(new Vector3(0f, 0.025f, 0.1815f), 0.5f).SetEase(Ease.Linear);
        obj.transform.DOLocalRotate(Vector3.zero, 0.5f).SetEase(Ease.Linear);
        yield return YieldCache.WaitForSeconds(0.3f);
        obj.GetComponentInChildren<PathCreation.PathCreator>().enabled = true;
    }

    public void SetPatientOnAttachment(PatientControl patient)
    {
        _patientOnAttachment = patient;
    }

    public void DeliverBed()
    {
        _movement.EnableTransferMode(true);
        _bedDeliveryZone.TriggerAttachmentParkingQuest();
        _moveableControl.OnJoystickEvent(false);
        _movement.Target = _bedDeliveryZone.transform;
        _movement.SetAgentDes(_bedDeliveryZone.transform);
        // Also ends any alignment coroutine that has not yet passed its 0.3 s wait.
        StopAllCoroutines();
    }

    IEnumerator AlignNurseToZone()
    {
        yield return 0;
        float waitFrames = 5;
        while (waitFrames > 0)
        {
            // At 60 fps each frame closes about a sixth of the gap, so roughly 60 % of the
            // distance is covered over the 5 frames.
            transform.position =
                Vector3.Lerp(transform.position, _bedDeliveryZone.transform.position, 10 * Time.deltaTime);
            transform.rotation =
                Quaternion.Lerp(transform.rotation, _bedDeliveryZone.transform.rotation, 10 * Time.deltaTime);
            waitFrames--;
            yield return null;
        }
    }
}
