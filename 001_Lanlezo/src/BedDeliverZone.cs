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

    private void DeliverPatient()
    {
    }
}
