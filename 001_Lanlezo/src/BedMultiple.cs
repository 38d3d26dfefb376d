/*
 * Keeps a queue of patients on one bed and bills them front first. AddPatient appends a patient
 * and stores its queue position in its PatientNav. PayMoney takes the front patient off, keeps its
 * ResultManager as the last result and renumbers the rest. The bed counts as free while patients
 * on it plus registered ones stay under the capacity that InitBed reads, and only after a first
 * patient has been billed. DoCheckInProcess calls PayMoney until the queue is empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class BedMultiple : Bed
{
    [SerializeField] float _patientStartArea;
    [SerializeField] int _maxPatientCount;

    [SerializeField] protected List<PatientControl> _listCurrentPatient;
    [SerializeField] protected BedMultipleZone _bedMultipleZone;

    float _patientCountMultiplier;
    int _registeredPatientCount;

    [SerializeField] private EquipmentData _equipmentData;
    // The door the bed is wheeled to, beside the bed under the same parent.
    [SerializeField] private Transform _doorPos;
    private int _patientCounnt;
    private ResultManager _billingResult;
    private bool _isFinished;

    /// <summary>
    /// The bed whose zone may check in, by its index, and whether it may now.
    /// </summary>
    public int currentBed;
    public bool canCheckIn = true;
    public Bed CurrentZoneBed { get; private set; }
    private EquipmentData EquipmentData => _equipmentData;

    /// <summary>
    /// The result of the last patient billed.
    /// </summary>
    public ResultManager LastResult => _billingResult;
    public int MaxPatientCount => _maxPatientCount;
    public List<PatientControl> ListCurrentPatient => _listCurrentPatient;
    public BedMultipleZone BedMultipleZone => _bedMultipleZone;
    public int RegisteredPatientCount => _registeredPatientCount;


    protected override void InitBed()
    {
        // Capacity is looked up by the runtime type name of the equipment data, so each
        // EquipmentData subclass gets its own count.
        _maxPatientCount = StaticData.NumberOfAvailableEquipmentSpaces(_equipmentData.GetType().ToString());
    }

    public void AddPatient(PatientControl patient)
    {
        _listCurrentPatient.Add(patient);
        // The index equals the list position; PayMoney renumbers after each removal so the front
        // patient stays at 0.
        patient.GetComponent<PatientNav>().EquipmentIndex = _listCurrentPatient.Count - 1;

        // Patients added before the level starts keep the position they already have.
        if (LevelManager.Instance.LevelHasStarted)
        {
            patient.transform.position = PatientStartRandomArea();
            patient.transform.rotation = transform.rotation;
        }
    }

    public void AddRegisteredPatient()
    {
        _registeredPatientCount++;
    }

    public void ResetRegisteredPatient()
    {
        _registeredPatientCount = 0;
    }

    public bool IsBedMultipleAvailable()
    {
        // Example: capacity 4, two on the bed, one registered gives 3 < 4, so the bed is free.
        // LastResult is null until PayMoney has run once, so the bed is never free before that.
        return _listCurrentPatient.Count + _registeredPatientCount < _maxPatientCount && LastResult != null;
    }

    public Vector3 PatientStartRandomArea()
    {
        // A random point in a square of side 2 × _patientStartArea centred on the bed, at the
        // bed's height.
        Vector3 patientStart = transform.position + new Vector3(Random.Range(-_patientStartArea, _patientStartArea), 0, Random.Range(-_patientStartArea, _patientStartArea));
        // Draws again until the point does not overlap; there is no limit on tries.
        while (RandomEx.IsPositionOverlap(patientStart))
        {
            patientStart = transform.position + new Vector3(Random.Range(-_patientStartArea, _patientStartArea), 0, Random.Range(-_patientStartArea, _patientStartArea));
        }
        return patientStart;
    }

    public void DoAllPatientLookAtTarget(Transform target)
    {
        foreach (var patient in _listCurrentPatient)
        {
            // A zero-length tween turns the patient at once, and only around the vertical axis.
            patient.transform.DOLookAt(target.position, 0f, AxisConstraint.Y);
        }
    }

    public void RemoveAllPatients()
    {
        foreach (var patient in _listCurrentPatient)
        {
            PatientNav patientNav = patient.GetComponent<PatientNav>();

            // Only the front patient's next equipment type is announced free.
            if (patientNav.EquipmentIndex == 0)
            {
                StaticData.InvokeEquipmentFree(patient.NextEquipmentType);
            }
        }
    }

    public override void PayMoney()
    {
        // Reads index 0, so the queue must not be empty when this runs.
        EquipmentData.Interact(0.05f);
        _patientCounnt -= 1;
        _billingResult = _listCurrentPatient[0].GetComponent<ResultManager>();
        _listCurrentPatient.RemoveAt(0);
        for (int i = 0; i < _listCurrentPatient.Count; i++)
        {
            _listCurrentPatient[i].GetComponent<PatientNav>().EquipmentIndex = i;
        }

        // The payout is 5% of the reward, e.g. 200 gives 10; HandleMoney rounds it.
        if (!_isFinished) { HandleMoney(_billingResult.Reward * 0.05f); }
    }

    /// <summary>
    /// This hides the base member with `new`, so a call through a Bed reference runs the base
    /// version instead.
    /// </summary>
    public new void SetOptionalArrow(GameObject arrow)
    {
        _optionalArrow = arrow;
    }

    /// <summary>
    /// The bed whose zone the player left last.
    /// </summary>
    public void SetBed(Bed bed)
    {
        CurrentZoneBed = bed;
    }

    public void MoveBedToDoor()
    {
        // Both positions are local, so this works because bed and door share a parent; the move
        // takes one second.
        transform.DOLocalMove(_doorPos.localPosition, 1f);
    }

    /// <summary>
    /// Bills every patient on the bed, front first; no more check-in until they are gone.
    /// </summary>
    public void DoCheckInProcess()
    {
        canCheckIn = false;
        _patientCounnt = _listCurrentPatient.Count;
        while (_listCurrentPatient.Count > 0)
            PayMoney();
        canCheckIn = true;
    }

    private void HandleMoney(float amount)
    {
        // Mathf.RoundToInt rounds halves to even, e.g. 12.5 gives 12.
        _moneyStack.ProduceMoney(Mathf.RoundToInt(amount), transform);
    }
}
