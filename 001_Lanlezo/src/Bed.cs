using System.Collections.Generic;
using UnityEngine;

public class Bed : MonoBehaviour
{
    [SerializeField] protected MoneyStack _moneyStack;

    [SerializeField] protected Transform _patientStart;
    [SerializeField] private Transform _nurseAIPos;
    [SerializeField] protected PatientControl _currentPatient;

    public bool IsNurseAIHere;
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

    private float _paymentMultiplier;
    
    public Transform PatientStart => _patientStart;
    public Transform NurseAIPos => _nurseAIPos;
    public PatientControl CurrentPatient => _currentPatient;
    public BedZone BedZone => _bedZone;
    public Transform DeliveryZone => _bedDeliverZone.DeliveryPos;

    public Animator Needle => _needle;
    public Animator StraitJacket => _straitJacket;
    public Animator SchizoObjects => _schizoObjects;

    private void Awake()
    {
        _paymentMultiplier = 1;
    }

    /// <summary>
    /// Hands this bed to the money stack and zone so they can refer back to it.
    /// </summary>
    protected virtual void InitBed()
    {
        _moneyStack.BedInit(this);
        _moneyStack.ObjectInit(transform);
        _moneyStack.PatientInit(_patientStart);

        _bedZone.GetComponent<BedZone>().BedInit(this);
        _bedZone.ObjectInit(transform);
        
    }

    /// <summary>
    /// The patient must not be null. The money stack and zone are handed the same patient so all
    /// three agree on who is in the bed.
    /// </summary>
    public virtual void SetCurrentPatient(PatientControl patient)
    {
        _currentPatient = patient;
        
        _currentPatient.PatientInit(this);
        _currentPatient.ObjectInit(transform);
        
        _moneyStack.SetCurrentPatient(_currentPatient);

        _bedZone.GetComponent<BedZone>().SetCurrentPatient(_currentPatient);

    }

    public virtual void PayMoney()
    {
        _moneyStack.PayMoneyForBed();
        _bedZone.GetComponent<BedZone>().PayMoneyInZone();
        
        AudioManager.Instance.PlaySound(AudioManager.SoundNames.CollectingMoney);
    }

    /// <summary>
    /// Starts at 1 from Awake; each call replaces the value rather than stacking it, and forwards
    /// it to the money stack.
    /// </summary>
    public void UpdatePaymentMultiplier(float multiplier)
    {
        _paymentMultiplier = multiplier;
        
        _moneyStack.UpdatePaymentMultiplier(_paymentMultiplier);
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

    public void ResetPlayerPos()
    {
        PlayerControl.Instance.SetPlayerOnPosition(_playerUnlockResetPos);
    }
    
    private void nw()
    {
        
    }
}
