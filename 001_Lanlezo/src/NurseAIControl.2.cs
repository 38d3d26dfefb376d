using System.Collections;
using System.Collections.Generic;
using Obvious.Soap;
using PathCreation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A nurse that walks toward the nearest patient, pulls patients it touches onto its sign and
/// counts them. It also applies upgrades by index through UpdateOneStep.
/// </summary>
public class NurseAIControl : MonoBehaviour, IUpgradeable
{
    private StackData _stackData;
    [SerializeField] private Transform _stackParent;
    [SerializeField] private AmplitudeCalculator _amplitudeCalculator;
    
    [SerializeField] private NurseAnimationControl _nurseAnimationControl;
    [SerializeField] private NurseStackEvents _nurseStackEvents;
    [SerializeField] private GameObject _trainingNurseModel;
    [SerializeField] private GameObject _trainingNurseMarker;
    [SerializeField] private RopeControl _ropeControl;
    [SerializeField] private ParticleControl _moveParticle;
    
    private int _patientMask;
    private bool _playAmbulanceAnimation = false;
    private bool _isWorking = true;
    
    private int _patientCount;
    [SerializeField] private IntVariable patientCount, serumStorage, victorCount;

    [SerializeField] private ParticleControl _healParticle;

    private void Awake()
    {
        _stackData = GetComponent<StackData>();
        // The cached bit mask for the "Patient" layer. The sphere query uses it, and so does the
        // layer bit test in OnTriggerStay.
        _patientMask = LayerMask.GetMask("Patient");
    }

    public NurseAnimationControl GetNurseAnimationControl()
    {
        return _nurseAnimationControl;
    }

    private void Update()
    {
        HandleStackCount();
    }

    private void HandleStackCount()
    {
        // The stack animation is driven from _patientCount every frame, so any change to the count
        // shows up without an event. Only the main graphic's control is driven here, not the
        // copies made in UpgradeNurseCount.
        _nurseAnimationControl.StackAnimationControl(_patientCount);
    }

    public bool _isWorkingCoroutine = true;
    
    public IEnumerator ReturnToAmbulance()
    {
        // MoveClosestPatient checks this flag, so the nurse stops chasing patients during the 2.3
        // s wait.
        _isWorkingCoroutine = false;
        StartCoroutine(_amplitudeCalculator.RotateMe(transform.position.z + 2.5f, 0.5f));
        yield return new WaitForSeconds(2.3f);
        _isWorkingCoroutine = true;
        
        _playAmbulanceAnimation = true;
        
        // Detaching child i shifts the next patient down to index i, so i-- keeps the index in
        // place. Each pass moves one patient from this nurse's count to the shared counters until
        // _patientCount reaches 0.
        for (int i = 0; i < patientCount.Value; i++)
        {
            if (i < _patientCount)
            {
                transform.GetChild(0).GetChild(i).parent = null;
                patientCount.Value++;
                victorCount.Value++;
                _patientCount--;
                i--;
            }
        }
        _patientCount = 0;
        _playAmbulanceAnimation = false;
        
        // Runs only after the shared counters are updated, so the restack sees the final totals.
        PatientCalculator.Instance.AdjustPatientStack();
        
    }

    private void SelectClosestPatient()
    {
        if (_targetPatients.Count > 0)
        {
            GameObject selectedPatient = FindClosestPatient();
            if (selectedPatient != null)
            {
                _targetPatients.Add(selectedPatient);
            }
        }
    }
    
    /// <summary>
    /// A linear scan that returns null for an empty list. On equal distances the earlier entry
    /// wins, because the comparison is strict.
    /// </summary>
    private GameObject FindClosestPatient()
    {
        GameObject closestPatient = null;
        float closestDistance = Mathf.Infinity;
        Vector3 currentPosition = transform.position;

        foreach (var patient in _targetPatients)
        {
            float distance = Vector3.Distance(currentPosition, patient.transform.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestPatient = patient;
            }
        }

        return closestPatient;
    }
    
    private List<GameObject> _targetPatients = new List<GameObject>(); // Maintain a list of target patients

    [SerializeField] private GameObject _vfxColliderObject;
    
    /// <summary>
    /// Destroyed patients compare equal to null in Unity, so entries removed in OnTriggerStay are
    /// skipped here rather than read.
    /// </summary>
    private void MoveClosestPatient()
    {
        GameObject closestPatient = null;
        float closestDistance = Mathf.Infinity;
        Vector3 currentPosition = transform.position;

        foreach (var patient in _targetPatients)
        {
            if (patient == null)
            {
                continue;
            }
            float distance = Vector3.Distance(currentPosition, patient.transform.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestPatient = patient;
            }
        }

        if (closestPatient != null && _isWorkingCoroutine)
        {
            // MoveTowards never overshoots. At speed 1 and 60 fps the nurse moves about 0.017
            // units per frame.
            transform.position = Vector3.MoveTowards(transform.position, closestPatient.transform.position, _nurseSpeed * Time.deltaTime);
            // Slerp clamps its factor to 1. Below 40 fps, 40 * deltaTime exceeds 1 and the graphic
            // snaps to face the patient.
            _characterGraphic.transform.rotation = Quaternion.Slerp(
                _characterGraphic.transform.rotation, 
                Quaternion.LookRotation((closestPatient.transform.position - transform.position).normalized),
                40 * Time.deltaTime);
        }
        
        // The heal collider is switched off every frame and back on only while the nurse is near a
        // stack point. It is therefore never left on after the nurse walks away.
        _vfxColliderObject.SetActive(false);
        // Reads 3 + _stackCountIncreaseNumber slots, so pointArray must have at least that many
        // entries (8 after the carry upgrade of 5). Empty slots are skipped.
        for (var i = 0; i < 3 + _stackCountIncreaseNumber; i++)
        {
            if (IncreaseStackPoint.pointArray[i] == null)
            {
                continue;
            }
            float distance = Vector3.Distance(transform.position, IncreaseStackPoint.pointArray[i].position);
            // The reach grows with the heal area upgrade. For example, a value of 2 gives a radius
            // of 3 units.
            if (distance < 1 + _vfxColliderRadiusIncreaseNumber)
            {
                _vfxColliderObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Called on every physics step while a patient overlaps, so the pull below advances a little
    /// on each call.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        // If the collider is on the "Patient" layer
        if(((1 << other.gameObject.layer) & _patientMask) != 0)
        {
            // Uses the root because the collider may sit on a child object of the patient.
            var patient = other.transform.root.GetComponent<Patient>();
            if (patient._isGrounded)
            {
                patient._isMove = false;
                // MoveTowards can land exactly on the sign's position, while the Lerp below only
                // approaches it. The equality test further down relies on that exact landing.
                patient.transform.position = Vector3.MoveTowards(other.transform.root.position,
                    _healthySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.position,
                    _nurseSpeed * Time.deltaTime);
                
                other.transform.root.position = Vector3.Lerp(other.transform.root.position, _healthySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.position, Time.deltaTime * 3);
            }
            
            // Unity's Vector3 == allows a tiny tolerance. This check runs whether or not the
            // patient is grounded.
            if (patient.transform.position == _healthySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.position)
            {
                Destroy(other.gameObject);
                // One pickup raises the local count, the shared patient count and the serum
                // storage by one each.
                _patientCount++;
                patientCount.Value++;
                serumStorage.Value++;
                _healParticle.TriggerPlayParticle();
                GameManager.Instance._onAnySerumAdd.Raise();
            }
        }
    }
    
    /// <summary>
    /// The huge radius covers the whole scene for the patient layer. Contains keeps this pass from
    /// adding the same object twice.
    /// </summary>
    private IEnumerator CheckCollidersInRadius()
    {
        SelectClosestPatient();

        // Check for colliders within the specified radius
        Collider[] colliders = Physics.OverlapSphere(transform.position, 9999999f, _patientMask);

        // Process the detected colliders
        foreach (Collider collider in colliders)
        {
            if (!_targetPatients.Contains(collider.gameObject))
            {
                _targetPatients.Add(collider.gameObject);
            }
        }
        
        Debug.Log(_targetPatients.Count);

        yield return new WaitForEndOfFrame();
        // Restarts itself after each frame's end, so the scan repeats for as long as the nurse is
        // active.
        StartCoroutine(CheckCollidersInRadius());
    }

    private void OnEnable()
    {
        StartCoroutine(CheckCollidersInRadius());
    }

    private void OnDisable()
    {
        StopCoroutine(CheckCollidersInRadius());
    }
    
    /// <summary>
    /// The vertical gap between stacked patients in NurseERControl. UpgradeNurseCount sets it to 0,
    /// and UpgradeTrainingNurseCount sets it to 0.15.
    /// </summary>
    protected float _characterStackHeightIncreaseNumber = 0.3f;

    [SerializeField] private float _nurseSpeed = 1;
    
    [SerializeField] private float _pushAnimDelay = 2.45f;
    [SerializeField] private float _pushAnimationTimer = 0;
    [SerializeField] private float _firstPushAnimDelay = 0.3f;
    [SerializeField] private float _secondPushAnimDelay = 1.6f;
    [SerializeField] private int _currentPushAnimationCount = 0;
    
    // ~~~~~~~~~~~~ Upgrade Stuffs ~~~~~~~~~~~~

    [SerializeField] protected GameObject _characterGraphic;

    [SerializeField] private GameObject __nurseBed;
    public GameObject GetNurseBed() => __nurseBed;
    public void SetNurseBed(GameObject nurseBed) => __nurseBed = nurseBed;
    
    [SerializeField] private GameObject _nurseStand;
    public GameObject GetNurseStand() => _nurseStand;
    public void SetNurseStand(GameObject nurseStand) => _nurseStand = nurseStand;
    
    [SerializeField] private GameObject _healthySadController;
    public GameObject GetHealthySadController() => _healthySadController;
    public void SetHealthyController(GameObject healthySadController) => _healthySadController = healthySadController;

    
    /// <summary>
    /// Replaces the value rather than adding to it. Repeated calls with 5 keep it at 5.
    /// </summary>
    public void UpgradeCarryAmountIncrease(int number)
    {
        _stackCountIncreaseNumber = number;
    }
    
    public void UpgradeCarryAmountIncrease()
    {
        _nurseStackEvents.stackCount *= 1284;
    }
    
    private int _vfxColliderRadiusIncreaseNumber = 0;
    /// <summary>
    /// Replaces, not adds. This is the extra radius used in MoveClosestPatient.
    /// </summary>
    public void UpgradeHealAmountAreaIncrease(int number)
    {
        _vfxColliderRadiusIncreaseNumber = number;
    }
    
    /// <summary>
    /// Compounds on every call. Two calls scale the collider 25 times.
    /// </summary>
    public void UpgradeHealAmountAreaIncrease()
    {
        _vfxColliderObject.transform.localScale *= 5;
    }

    private float _upgradeMoveSpeedMultiplier = 1;
    public void UpgradeMoveSpeedMultiplier(float number)
    {
        _upgradeMoveSpeedMultiplier = number;
    }
    
    /// <summary>
    /// Speed and delay compound per call: two calls give 2.25x speed and a push delay of 2.45 /
    /// 1.8225 ≈ 1.34. The simulation speed is set absolutely and does not compound.
    /// </summary>
    public void UpgradeMoveSpeedMultiplier()
    {
        _nurseSpeed *= 1.5f; // Upgrade speed
        
        _pushAnimDelay /= 1.35f; // Upgrade animation speed
            
        _speedParticle1.Play(); // Turn on VFX

        var main = _animatorSpeedAnimation.main; // Upgrade animation speed
        main.simulationSpeed = 1.45f;
    }

    [SerializeField] private ParticleSystem _speedParticle1;
    [SerializeField] private ParticleSystem _animatorSpeedAnimation;

    private int _stackCountIncreaseNumber = 0;

    /// <summary>
    /// Each call activates children 1 and 2 and adds two more graphic copies 1 unit either side of
    /// the main graphic.
    /// </summary>
    public void UpgradeNurseCount()
    {
        // Character 1
        transform.GetChild(1).gameObject.SetActive(true);
        // Passing true keeps the world transform, and the position, rotation and scale are then
        // copied explicitly.
        var graphicCopy = Instantiate(_characterGraphic, transform, true);

        graphicCopy.transform.position = _characterGraphic.transform.position + new Vector3(1, 0, 0);
        graphicCopy.transform.rotation = _characterGraphic.transform.rotation;
        graphicCopy.transform.localScale = _characterGraphic.transform.localScale;

        // With 0, carried patients in NurseERControl all get the same stack height.
        _characterStackHeightIncreaseNumber = 0;

        var nurseAnimationControl2 = graphicCopy.transform.GetChild(0).GetComponent<NurseAnimationControl>();
        nurseAnimationControl2.SetAnimator();
        
        // Character 2
        transform.GetChild(2).gameObject.SetActive(true);
        var graphicCopy2 = Instantiate(_characterGraphic, transform, true);
        
        graphicCopy2.transform.position = _characterGraphic.transform.position - new Vector3(1, 0, 0);
        graphicCopy2.transform.rotation = _characterGraphic.transform.rotation;
        graphicCopy2.transform.localScale = _characterGraphic.transform.localScale;

        var nurseAnimationControl3 = graphicCopy2.transform.GetChild(0).GetComponent<NurseAnimationControl>();
        nurseAnimationControl3.SetAnimator();
    }
    
    /// <summary>
    /// Sets the carry bonus to 5, the same as step 0, so taking both does not add up.
    /// </summary>
    public void UpgradeTrainingNurseCount()
    {
        _trainingNurseModel.SetActive(true);
        _trainingNurseMarker.SetActive(true);
        
        UpgradeCarryAmountIncrease(5); // Increase carry patient number
        
        _characterStackHeightIncreaseNumber = 0.15f; // Change its height
    }
    
    /// <summary>
    /// Indexes 0 to 4 map to upgrades. Any other index does nothing.
    /// </summary>
    public void UpdateOneStep(int index)
    {
        switch (index)
        {
            case 0:
                UpgradeCarryAmountIncrease(5);
                break;
            case 1:
                UpgradeHealAmountAreaIncrease();
                break;
            case 2:
                UpgradeMoveSpeedMultiplier();
                break;
            case 3:
                UpgradeNurseCount();
                break;
            case 4:
                UpgradeTrainingNurseCount();
                break;
        }
    }
}
