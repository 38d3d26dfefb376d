/*
 * Runs the ER step where a full gauge sends the nurse to the ward bed the ER bed designates, then
 * moves the ER patient over to that bed. Each frame Update reads the designated bed and, once the
 * gauge is full and no search is under way, orders the nurse there. PerformGaugeAction tweens the
 * attach bed and then calls StartAttachPatient, which queues the nurse's walk back; on arrival
 * TransferBedToPatient hands her the patient and attach bed for delivery. _bedSearch and _gauging
 * block repeat orders, and PlayerLeavesZone resets both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obvious.Soap;
using UnityEngine;

public class BedAttachZone : GaugeZone
{
    [SerializeField] private BedER _bedER;
    private PatientControl _patient;
    protected bool _canvasScaled;

    [SerializeField] private GameObject _attachBed;
    [SerializeField] private Transform _erBedAttachPatientPos;
    private GameObject _erBedCollider;

    [SerializeField] private NurseERControl _nurse;
    private bool _canTransfer;
    /// <summary>
    /// Set when the nurse is ordered to the designated bed, so Update sends her only once; cleared
    /// by the Person.Action callback from StartAttachPatient or by PlayerLeavesZone.
    /// </summary>
    private bool _bedSearch;
    /// <summary>
    /// True from PerformGaugeAction until StartAttachPatient, so CanProcessGauge refuses a second
    /// gauge run while the attach tween plays.
    /// </summary>
    private bool _gauging;
    [SerializeField] private GameObject _arrow;

    [SerializeField] private Canvas _noMoreBedCanvas;
    private Bed _designatedBed;

    public NurseERControl Nurse
    {
        set => _nurse = value;
    }

    private void Awake()
    {
    }

    protected override void Update()
    {
        base.Update();
        // Re-read every frame, so a new designated bed is picked up at once; with none, nothing
        // else runs this frame.
        _designatedBed = _bedER.DesignatedBed;

        if (_designatedBed == null) return;

        // A full gauge is dropped whenever the condition fails, for example while the nurse's
        // Action component is still running.
        if (!CheckZoneCondition()) _isGaugeFilled = false;

        if (_isGaugeFilled && !_bedSearch && _nurse.Person != null)
        {
            if (_designatedBed.CurrentPatient == null)
            {
                _bedSearch = true;
                _zoneCanvas.gameObject.SetActive(false);
                _noMoreBedCanvas.gameObject.SetActive(false);
                _nurse.Zone = _bedER;
                _nurse.gameObject.SetActive(true);
                _nurse.CommandNurse(_designatedBed.Type);
                _nurse.Person.OnReceiveOrder(this, _designatedBed.transform,
                    _designatedBed.PatientStart.GetComponent<Collider>());
                _isGaugeFilled = false;
            }
            else
            {
                // The bed is occupied, so _isGaugeFilled stays set. This branch is retried each frame,
                // and the nurse is sent as soon as the bed frees.
                _zoneCanvas.gameObject.SetActive(false);
                _noMoreBedCanvas.gameObject.SetActive(true);
            }
        }
    }

    #region Zone

    public override void EnableZone()
    {
        base.EnableZone();
    }

    public override void DisableZone()
    {
        base.DisableZone();
    }

    public void SetPatient(PatientControl patient)
    {
        _patient = patient;
    }

    protected override bool CheckZoneCondition()
    {
        // The nurse must also be assigned and idle, with its Action component not running.
        return base.CheckZoneCondition() && _nurse != null && _nurse.Person != null && !_nurse.Action.enabled;
    }

    protected override bool CanProcessGauge()
    {
        return _nurse != null && _designatedBed != null && !_gauging;
    }

    protected override void PerformGaugeAction()
    {
        _gauging = true;
        _bedER.AttachingPatient = true;
        // The attach bed is scaled to 1 by locScaleDOY over GAUGE_MAX_TIME times the multiplier,
        // with StartAttachPatient passed as the callback.
        _attachBed.locScaleDOY(1, GAUGE_MAX_TIME * _gaugeTimerMultiplier, StartAttachPatient);
    }

    private void StartAttachPatient()
    {
        // The patient is the ER bed's, replacing any patient set through SetPatient.
        _patient = _bedER.CurrentPatient;
        _zoneCanvas.gameObject.SetActive(false);

        _erBedCollider = _designatedBed.PatientStart.gameObject;
        _designatedBed.gameObject.SetActive(false);
        _patient.StartTreatedInBed(_erBedCollider.transform);
        _patient.OnPatientTreatment(_designatedBed.Type, bed => bed._erBedNeedsToClean = true);


        // Queued rather than run now: the nurse heads back to this zone at double speed, and
        // TransferBedToPatient is registered through OnPreventAbortion.
        _nurse.Action.Action = () =>
        {
            _nurse.Person.Agent.speed *= 2f;
            _nurse.Person.Agent.SetDestination(transform.position);
            _nurse.Person.OnPreventAbortion(TransferBedToPatient);
        };

        // Runs when the nurse's Person action fires, letting Update start a new bed search.
        _nurse.Person.Action = () => _bedSearch = false;

        _canTransfer = false;

        _gauging = false;
        ResetGauge();

        if (((PatientER)_patient).IsCritical) _bedER.CriticBedOut(_bedER, _nurse.Button);
    }

    /// <summary>
    /// The nurse is back with the ward bed: the patient lies on the attach bed, which the nurse
    /// takes to the ward bed's deliver zone; the ER bed goes with it.
    /// </summary>
    private void TransferBedToPatient()
    {
        // Undoes the doubling from StartAttachPatient: a speed of 3 becomes 6 for the walk back
        // and 3 again here.
        _nurse.Person.Agent.speed /= 2f;
        _patient.transform.SetPositionAndRotation(_erBedAttachPatientPos.position, _erBedAttachPatientPos.rotation);
        _bedER.gameObject.SetActive(false);
        _nurse.SetPatientOnAttachment(_patient);
        _nurse.GetAttach(_attachBed);
        _nurse.BedDeliverZone = _designatedBed.ReturnDeliverZone();
        _nurse.DeliverBed();
    }

    protected override void PlayerLeavesZone()
    {
        if (_nurse != null && _nurse.Person != null)
        {
            // Drops the nurse's queued task and her Person callback, so a half-done transfer does
            // not carry on after the player leaves.
            if (_nurse.Action.Action != null) _nurse.Action.Abort();
            _nurse.Person.Action = null;
        }

        _isGaugeFilled = false;
        _gauging = false;
        _bedSearch = false;
        _arrow.SetActive(false);

        base.PlayerLeavesZone();
    }

    private IEnumerator ScaleCanvas(float target)
    {
        // A target of 0 or below resets the canvas scale to one every 0.3 s until _canvasScaled is
        // cleared; a positive target ends that loop.
        _canvasScaled = target <= 0 ? true : false;
        while (_canvasScaled)
        {
            yield return new WaitForSeconds(0.3f);
            _zoneCanvas.transform.localScale = Vector3.one;
        }
    }

    #endregion
}
