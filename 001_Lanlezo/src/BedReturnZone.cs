/*
 * Receives an ER bed brought back by a nurse. The nurse registers this zone in Awake. While the
 * player stands here and the nurse carries a bed, ProcessZone starts the return once a visit. The
 * return moves the ER bed along a path to the return point with its collider off, and on arrival
 * it frees the bed and pays the ER zone. NurseReturnBed runs the same path for a nurse alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BedReturnZone : Zone
{
    [SerializeField] private BedER _bedER;
    [SerializeField] private Transform _bedReturnPos;
    private Transform _bedTransform;
    [SerializeField] private BedERZone _bedERZone;
    [SerializeField] private NurseERControl _nurse;
    private void Awake()
    {
        _nurse.BedReturnZone = this;
    }
    private bool _canProcess;
    
    [SerializeField] private GameObject _erBedCollider;
    
    private GameObject _arrow;
    
    protected override void PlayerLeavesZone()
    {
        // Clearing this lets the next visit start a return again.
        _canProcess = false;
    }

    /// <summary>
    /// Shows the way to this zone to a nurse bringing a bed back.
    /// </summary>
    public void TriggerAttachmentContainerQuest()
    {
        if (_arrow != null)
            _arrow.SetActive(true);
    }

    public void SetArrow(GameObject arrow)
    {
        _arrow = arrow;
    }

    /// <summary>
    /// The nurse bringing the bed back triggers the return. There is no gauge and no preview check.
    /// </summary>
    protected override bool CheckZoneCondition()
    {
        return _isPlayerHere && _nurse.AttachBed != null;
    }

    protected override void ProcessZone()
    {
        // Once a visit, so the path is not restarted every frame.
        if (_canProcess)
            return;
        _canProcess = true;
        ReturnBed();
    }

    private void ReturnBed()
    {
        // The collider stays off while the bed moves and comes back in the arrival callback.
        _erBedCollider.SetActive(false);
        _bedTransform = _bedER.ERBedPos;
        _bedTransform.rotation = _bedReturnPos.rotation;

        var pathLine = BedMovement.CreatePath(_bedReturnPos, _bedTransform, evenRotation: false);
        // The bed's component is reached through AttachBed before RemoveAttach detaches it from
        // the nurse.
        _nurse.AttachBed.GetComponent<AttachBed>().TriggerBedReturn();
        _nurse.RemoveAttach();
        BedMovement.FollowPathLine(_bedTransform, pathLine, () =>
        {
            _erBedCollider.SetActive(true);
            // Arrival frees the bed for the next patient, and PayMoneyInZone zeroes the ER zone's
            // gauge.
            _bedER.canUseBed = true;
            _bedER.PatientOnBed = false;
            _bedERZone.PayMoneyInZone();
            if (_arrow != null)
                _arrow.SetActive(false);
        });
        StartCoroutine(AlignBedToPosition());
    }

    private IEnumerator AlignBedToPosition()
    {
        _erBedCollider.SetActive(false);
        _bedTransform = _bedER.ERBedPos;
        _bedTransform.rotation = _bedReturnPos.rotation;
        yield return new WaitForFixedUpdate();
    }
    
    public void NurseReturnBed(NurseERControl nurse)
    {
        _bedTransform = _bedER.ERBedPos;
        var pathLine = BedMovement.CreatePath(_bedReturnPos, _bedTransform, evenRotation: false);
        // Only the collider is restored on arrival. canUseBed, PatientOnBed and payment are left
        // as they were.
        BedMovement.FollowPathLineByNurse(nurse, pathLine, () => { _erBedCollider.SetActive(true); });
        StartCoroutine(NurseAlignBedToPosition());
    }

    private IEnumerator NurseAlignBedToPosition()
    {
        _erBedCollider.SetActive(false);
        _bedTransform = _bedER.ERBedPos;
        _bedTransform.rotation = _bedReturnPos.rotation;
        yield return new WaitForFixedUpdate();
    }
}
