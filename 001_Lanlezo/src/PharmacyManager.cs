using System;
using System.Collections.Generic;
using UnityEngine;
using Obvious.Soap;
using Random = UnityEngine.Random;

public class PharmacyManager : Singleton<PharmacyManager>
{

    [SerializeField] private bool _unlockedPharmacy;
    public bool UnlockedPharmacy => _unlockedPharmacy;
    [SerializeField] private MoneyStack _pharmacyMoneyStack;
    public MoneyStack PharmacyMoneyStack => _pharmacyMoneyStack;

    [SerializeField] private Transform[] _pharmacyQueueSlots;
    [SerializeField] private int _queueIndex = 0;

    [SerializeField] private PatientControl[] _patientsInQueue = new PatientControl[8];
    [SerializeField] private List<PatientControl> _patientsToQueue;

    [SerializeField] private Transform _drugZone;
    [SerializeField] private DrugShelf[] _drugShelves;

    [SerializeField] private List<NurseMedControl> _freeMedRefillNurses;
    [SerializeField] private DrugShelf _shelfNeedRefill;
    public bool EmptyShelf => _shelfNeedRefill != null;

    private int _refillToUnlockNurseTransfer;
    public int RefillToUnlockNurseTransfer => _refillToUnlockNurseTransfer;
    public int RefillTimes = 0;
    [SerializeField] private UnlockCheck _medRefillNurse;

    public bool HasDrugLeft => CheckDrugLeftAll();

    [SerializeField] private PharmacyUpgradeCheck _pharmacyUpgrade;
    public float SellDrugUpgrade => _pharmacyUpgrade.GetUpgradeValue;
    public int DrugUpgrade => _pharmacyUpgrade.MaxDrug;

    private GameObject _onboardingArrow;
    public GameObject OnboardingArrow => _onboardingArrow;
    private void Start()
    {

    }
    void Update()
    {
        if (!_unlockedPharmacy) return;

        if (AssignNurse.Singleton.NoMainJob())
        {
            UpdateMedRefillNurse();
        }
    }
    public void UpdateMedRefillNurse()
    {
        if (_freeMedRefillNurses.Count > 0)
        {
            // _shelfNeedRefill is tested before CheckDrugLeftAll runs, because that call reassigns
            // it. Only the first free nurse is ever sent.
            if (_shelfNeedRefill != null && CheckDrugLeftAll() && _pharmacyMoneyStack.CurrentValue.Value > 0)
            {
                if (!_freeMedRefillNurses[0].MakingMainJob)
                {
                    _freeMedRefillNurses[0].SetTarget(_drugZone);
                }
            }
        }
    }
    public void AddFreeMedRefillNurse(NurseMedControl nurse)
    {
        _freeMedRefillNurses.Add(nurse);
    }
    public void UnlockPharmacy()
    {
        _unlockedPharmacy = true;
        SoundManager.Instance.PlaySound(SoundManager.Instance.sound.unlock);
        GameObject output = Instantiate(_pharmacyMoneyStack.MoneyPrefab, _drugZone.position, Quaternion.identity, MakeMoneyPrefab.Instance.transform);
        Rigidbody rb = output.GetComponent<Rigidbody>();
        // Random.Range with ints excludes the max, so x is 0 or 1 and z is -1 or 0.
        rb.velocity = new Vector3(Random.Range(0, 2), 10, Random.Range(-1, 1));
        _pharmacyMoneyStack.StackContainer = output.GetComponent<StackContainer>();
        _pharmacyMoneyStack.StackContainer.MoneyStackScriptable = _pharmacyMoneyStack;
        foreach (DrugShelf shelf in _drugShelves)
        {
            shelf.StackPharmacy = _pharmacyMoneyStack;
        }
    }
    public void SellDrug()
    {
        PatientControl patient = _patientsInQueue[0];
        DrugShelf drugShelf = CheckDrugLeftSingle();

        // With no stock anywhere nothing changes, and the patient keeps slot 0.
        if (drugShelf != null)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.sound.soldDrug);
            patient.SetTarget(drugShelf.transform);
            drugShelf.SellDrug();
            if (drugShelf.DrugLeft.CurrentValue.Value == 0)
            {
                _shelfNeedRefill = drugShelf;
            }

            ScoreManager.Instance.IncreaseScore(1);

            _patientsInQueue[0] = null;

            if (_patientsToQueue.Count > 0)
            {
                PatientControl queue = _patientsToQueue[0];
                _patientsToQueue.RemoveAt(0);
                // The reserve patient takes the slot at _queueIndex, not the freed slot 0.
                queue.SetTarget(_pharmacyQueueSlots[_queueIndex]);
                _patientsInQueue[_queueIndex] = queue;
                _queueIndex++;
            }
        }
    }
    private DrugShelf CheckDrugLeftSingle()
    {
        // Tries a random shelf first, then falls back to the first stocked shelf in array order.
        // Returns null when all are empty. At least one shelf is required, or the indexing throws.
        int index = Random.Range(0, _drugShelves.Length);
        if (_drugShelves[index].DrugLeft.CurrentValue.Value > 0)
        {
            return _drugShelves[index];
        }
        else
        {
            foreach (DrugShelf drugShelf in _drugShelves)
            {
                if (drugShelf.DrugLeft.CurrentValue.Value > 0)
                {
                    return drugShelf;
                }
            }
        }
        return null;

    }
    private bool CheckDrugLeftAll()
    {
        for (int i = 0; i < _drugShelves.Length; i++)
        {
            if (_drugShelves[i].DrugLeft.CurrentValue.Value > 0)
            {
                // This also stores the first stocked shelf in _shelfNeedRefill, so every call,
                // including through HasDrugLeft, overwrites that field.
                _shelfNeedRefill = _drugShelves[i];
                return true;
            }
        }
        return false;
    }
    public void AddToReserveQueue(PatientControl patient)
    {
        _patientsToQueue.Add(patient);
        patient.transform.SetParent(transform);
    }
    public void AddToPharmacyQueue(PatientControl patient)
    {
        patient.transform.SetParent(transform);
        // Requires _queueIndex below both the slot count and the eight-entry _patientsInQueue
        // array.
        patient.SetTarget(_pharmacyQueueSlots[_queueIndex]);
        _patientsInQueue[_queueIndex] = patient;
        _queueIndex++;
    }
    public bool PharmacyQueueFullCheck()
    {
        // With 5 slots this reports full once _queueIndex reaches 4.
        return _queueIndex == _pharmacyQueueSlots.Length - 1;
    }
    public bool PatientInQueueCheck()
    {
        return _queueIndex > 0;
    }

    public void MovePatientToQueue(PatientControl patient)
    {
        patient.Reset();
        AddToPharmacyQueue(patient);
        // Removes the head of the reserve list, so the patient passed in must be
        // _patientsToQueue[0].
        _patientsToQueue.RemoveAt(0);
    }
    public PatientControl GetTopOfQueue()
    {
        if (_queueIndex > 0)
        {
            return _patientsInQueue[0];
        }
        return null;
    }

    private void MoveQueueUp()
    {
        if (PatientInQueueCheck())
        {
            for (int i = 0; i < _pharmacyQueueSlots.Length; i++)
            {
                if (_patientsInQueue[i] != null)
                {
                    _patientsInQueue[i].SetTarget(_pharmacyQueueSlots[i]);
                }
            }
        }
    }

    public void DisplayPharmacyOnboarding()
    {
        // After Destroy, Unity compares the object equal to null, so the arrow can be spawned
        // again.
        if (_onboardingArrow == null)
        {
            _onboardingArrow = PoolManager.Instance.transform.GetComponentInChildren<PoolManager>().SpawnObject(PoolManager.Instance.arrow);
            // Needs a child named "LunchArrow" under this object.
            _onboardingArrow.GetComponent<JustArrow>().SetTarget(transform.Find("LunchArrow"));
        }
    }
    public void RemovePharmacyOnboarding()
    {
        Destroy(_onboardingArrow);
    }
}
