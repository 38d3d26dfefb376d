using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class BedDeliverZone : Zone
{
    private GameObject _arrow;
    /// <summary>
    /// This is a public field, so Unity serializes it and the Inspector value replaces the default
    /// true.
    /// </summary>
    public bool CanCreateArrow = true;

    [SerializeField] private Transform _deliveryPos;
    [SerializeField] private Bed _bed;
    [SerializeField] private NurseERControl _nurse;

    /// <summary>
    /// Where a bed brought here is set down.
    /// </summary>
    public Transform DeliveryPos => _deliveryPos;

    /// <summary>
    /// Shows the way to this zone to a nurse bringing a bed.
    /// </summary>
    public void TriggerAttachmentParkingQuest()
    {
        if (CanCreateArrow && _arrow != null)
            _arrow.SetActive(true);
    }

    private void Awake()
    {
    }

    public override void EnableZone()
    {
    }

    public override void DisableZone()
    {
    }

    /// <summary>
    /// The nurse has brought a patient on her bed.
    /// </summary>
    protected override bool CheckZoneCondition()
    {
        return _isPlayerHere && _nurse.PatientOnAttachBed != null;
    }

    protected override void ProcessZone()
    {
        DeliverPatient();
    }

    /// <summary>
    /// The patient's bed is taken away: it no longer stands in this zone.
    /// </summary>
    public void RemovePatient(PatientControl patient)
    {
        patient.CurrentZone = null;
    }

    /// <summary>
    /// The ward bed is set down with the patient on it, waiting for her ward treatment; the nurse
    /// takes the ER bed back.
    /// </summary>
    private void DeliverPatient()
    {
        PatientControl patient = _nurse.PatientOnAttachBed;
        _nurse.SetPatientOnAttachment(null);
        _bed.gameObject.SetActive(true);
        patient.transform.SetParent(null);
        patient.transform.SetPositionAndRotation(_bed.PatientStart.position, _bed.PatientStart.rotation);
        patient.PatientIllness.IsTreated = false;
        _bed.SetCurrentPatient(patient);
        _nurse.ReturnBed();
    }
}
