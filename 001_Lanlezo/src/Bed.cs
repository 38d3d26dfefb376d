using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Bed : MonoBehaviour
{
    [SerializeField] protected MoneyStack _moneyStack;

    [SerializeField] protected Transform _patientStart;
    [SerializeField] private Transform _nurseAIPos;
    [SerializeField] protected PatientControl _currentPatient;

    [SerializeField] private Target _type;
    public Target Type => _type;
    /// <summary>
    /// An ER patient was treated here: the bed wants cleaning.
    /// </summary>
    public bool _erBedNeedsToClean;

    public bool IsNurseAIHere;
    public int bedIndex;
    public NurseAIControl CurrentNurse;
    public NurseAIControl AssignedNurse;

    [SerializeField] protected BedZone _bedZone;
    protected GameObject _optionalArrow;
    [SerializeField] private BedDeliverZone _bedDeliverZone;
    
    [SerializeField] private Transform _playerUnlockResetPos;

    [SerializeField] private List<UpgradeOptionHandler> _listBedMeshesHandlers;

    [SerializeField] protected Animator _needle;
    [SerializeField] protected Animator _straitJacket;
    [SerializeField] protected Animator _schizoObjects;
    [SerializeField] private GameObject _specialMeshBoard;

    private float _paymentMultiplier;
    
    public Transform PatientStart => _patientStart;
    public Transform NurseAIPos => _nurseAIPos;
    public PatientControl CurrentPatient => _currentPatient;
    public BedZone BedZone => _bedZone;
    public Transform DeliveryZone => _bedDeliverZone.DeliveryPos;

    public Animator Needle => _needle;
    public Animator StraitJacket => _straitJacket;
    public Animator SchizoObjects => _schizoObjects;

    /// <summary>
    /// A patient lies on the bed.
    /// </summary>
    public bool PatientOnBed { get; set; }

    /// <summary>
    /// The patient lying here waits for its treatment.
    /// </summary>
    public bool IsWaiting => _currentPatient != null && !_currentPatient.PatientIllness.IsTreated;

    /// <summary>
    /// Where the patient lies, whatever its number.
    /// </summary>
    public Transform[] BedTargetPositions => new[] { _patientStart };

    private void Awake()
    {
        _paymentMultiplier = 1;
    }

    private void Start()
    {
        PatientManager.Instance.AddFreeBed(this);
    }

    public void BedUsed()
    {
        PatientOnBed = true;
    }

    public void GoToHospitalBump()
    {
        transform.DOPunchScale(Vector3.one * 0.1f, 0.3f);
    }

    public bool CanRepair()
    {
        return IsWaiting;
    }

    public void StopBedCoroutine()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// The treated patient gets up: it pays, and the bed is free for the next one.
    /// </summary>
    public void BedClearing()
    {
        PayMoney();
        PatientControl patient = _currentPatient;
        _currentPatient = null;
        AssignedNurse = null;
        PatientManager.Instance.AddFreeBed(this);
        patient.ExitFree?.Invoke();
    }

    /// <summary>
    /// Hands this bed to its zone so it can refer back to it (the money stack is told by PayMoney).
    /// </summary>
    protected virtual void InitBed()
    {
        _bedZone.GetComponent<BedZone>().BedInit(this);
    }

    /// <summary>
    /// The patient must not be null. It lies here facing the bed, and the zone is handed the same
    /// patient so both agree on who is in the bed.
    /// </summary>
    public virtual void SetCurrentPatient(PatientControl patient)
    {
        _currentPatient = patient;
        
        _currentPatient.SetBed(this);
        _currentPatient.TurnToTarget(transform);
        
        _bedZone.GetComponent<BedZone>().SetCurrentPatient(_currentPatient);

    }

    public virtual void PayMoney()
    {
        float income = UpgradeManager.Instance.IncomeMultiplier + UpgradeTreeManager.Instance.IncomeMultiplier;
        _moneyStack.ProduceMoney(Mathf.RoundToInt(_currentPatient.Money * _paymentMultiplier * income), transform);
        _bedZone.GetComponent<BedZone>().PayMoneyInZone();
        
        AudioManager.Instance.PlayMoneySFX(SFX.MONEY_FLY);
    }

    /// <summary>
    /// Starts at 1 from Awake; each call replaces the value rather than stacking it. PayMoney pays
    /// the patient's money times it.
    /// </summary>
    public void UpdatePaymentMultiplier(float multiplier)
    {
        _paymentMultiplier = multiplier;
    }

    /// <summary>
    /// Every handler receives the same level and option.
    /// </summary>
    public void UpdateBedMeshes(int level, int option)
    {
        foreach (UpgradeOptionHandler handler in _listBedMeshesHandlers)
        {
            handler.HandleMesh(level, option);
        }
        
    }

    /// <summary>
    /// Only CurrentNurse is set here; AssignedNurse is left unchanged.
    /// </summary>
    public void SetNurseAI(NurseAIControl nurse)
    {
        IsNurseAIHere = true;
        CurrentNurse = nurse;
    }

    public void SetOptionalArrow(GameObject arrow)
    {
        _optionalArrow = arrow;
    }

    public void TurnOnDeliverZone()
    {
        _bedDeliverZone.gameObject.SetActive(true);
    }
    
    public BedDeliverZone ReturnDeliverZone()
    {
        return _bedDeliverZone;
    }
    
    public void TurnOffDeliverZone()
    {
        _bedDeliverZone.gameObject.SetActive(false);
    }

    /// <summary>
    /// The bed's board shows the special (tumor removed) mesh while a Derma or Elect patient is healed, and hides it back.
    /// </summary>
    public void SetBedSpecialMeshHealedTumorRemovedBoardWrapper() => _specialMeshBoard.SetActive(true);

    public void SetBedSpecialMeshTumorRemovedNeedCureWrapper() => _specialMeshBoard.SetActive(false);

    public void ResetPlayerPos()
    {
        PlayerManager.Instance.PlayerTransform.position = _playerUnlockResetPos.position;
    }
    
    private void nw()
    {
        
    }
}
