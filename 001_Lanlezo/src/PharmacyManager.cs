/*
 * Runs the pharmacy counter with a fixed array of queue slots for patients being served and a
 * reserve list for patients who arrive when it is full. SellDrug serves the head of the queue from
 * a stocked shelf, shifts everyone forward and pulls in a reserve patient. A shelf left at zero is
 * remembered, and Update sends the first free refill nurse to it once that nurse is unlocked.
 * _queueIndex is both the count of filled slots and the next free slot, shared by the add, sell
 * and check methods.
 */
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
    /// <summary>
    /// Kept in step by AddToPharmacyQueue (up by one) and SellDrug (down, then up again if a
    /// reserve patient moves in).
    /// </summary>
    [SerializeField] private int _queueIndex = 0;

    /// <summary>
    /// MoveQueueUp reads this array up to the slot count, so it needs at least as many entries as
    /// _pharmacyQueueSlots.
    /// </summary>
    [SerializeField] private PatientControl[] _patientsInQueue = new PatientControl[8];
    [SerializeField] private List<PatientControl> _patientsToQueue;

    [SerializeField] private Transform _drugZone;
    [SerializeField] private DrugShelf[] _drugShelves;

    [SerializeField] private List<NurseMedControl> _freeMedRefillNurses;
    [SerializeField] private DrugShelf _shelfNeedRefill;
    /// <summary>
    /// Set only by SellDrug and never cleared, so this turns false again once the remembered shelf
    /// is refilled.
    /// </summary>
    public bool EmptyShelf => _shelfNeedRefill != null && _shelfNeedRefill.DrugLeft.Value == 0;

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
        // Bought in an earlier run (the room's check kept it): open again.
        if (_pharmacyUpgrade.GetComponent<UnlockCheck>().IsUnlocked) UnlockPharmacy();
    }
    void Update()
    {
        if (!_unlockedPharmacy) return;

        if (_medRefillNurse.IsUnlocked)
        {
            UpdateMedRefillNurse();
        }
    }
    public void UpdateMedRefillNurse()
    {
        if (_freeMedRefillNurses.Count > 0)
        {
            // Only the first free nurse is ever sent.
            if (EmptyShelf)
            {
                // A nurse busy with its main job is left alone, and the check repeats next frame.
                if (!_freeMedRefillNurses[0].MakingMainJob)
                {
                    _freeMedRefillNurses[0].ShelfTarget = _shelfNeedRefill.transform;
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
        AudioManager.Instance.PlayOneShotSFX(SFX.UNLOCK);
        foreach (DrugShelf shelf in _drugShelves)
        {
            // Sends each shelf's earnings to the pharmacy money stack.
            shelf.StackPharmacy = _pharmacyMoneyStack;
        }
    }
    public void SellDrug()
    {
        // Slot 0 is read without a check, so callers should first confirm a patient is queued. If
        // no shelf has stock, nothing below runs and the queue stays as it is.
        PatientControl patient = _patientsInQueue[0];
        DrugShelf drugShelf = CheckDrugLeftSingle();

        if (drugShelf != null)
        {
            AudioManager.Instance.PlayOneShotSFX(SFX.TAKE_DRUG);
            patient.SetTarget(drugShelf.transform);
            drugShelf.SellDrug();
            if (drugShelf.DrugLeft.Value == 0)
            {
                _shelfNeedRefill = drugShelf;
            }

            // The others move up a slot, and a reserve patient takes the last one.
            _queueIndex--;
            // With [A,B,C,null…], _queueIndex goes from 3 to 2 and the copy gives [B,C,null…]. The
            // last entry is cleared because the copy leaves it duplicated.
            System.Array.Copy(_patientsInQueue, 1, _patientsInQueue, 0, _patientsInQueue.Length - 1);
            _patientsInQueue[^1] = null;
            MoveQueueUp();

            if (_patientsToQueue.Count > 0)
            {
                PatientControl nextPatient = _patientsToQueue[0];
                _patientsToQueue.RemoveAt(0);
                // The decremented index is the first empty slot after the shift, so the reserve
                // patient joins at the back.
                nextPatient.SetTarget(_pharmacyQueueSlots[_queueIndex]);
                _patientsInQueue[_queueIndex] = nextPatient;
                _queueIndex++;
            }
        }
    }
    private DrugShelf CheckDrugLeftSingle()
    {
        // The int overload excludes the upper bound, so any shelf may be picked. If it is empty,
        // the first stocked shelf in array order is used instead, and null comes back only when
        // every shelf is empty.
        int index = Random.Range(0, _drugShelves.Length);
        if (_drugShelves[index].DrugLeft.Value > 0)
        {
            return _drugShelves[index];
        }
        else
        {
            foreach (DrugShelf drugShelf in _drugShelves)
            {
                if (drugShelf.DrugLeft.Value > 0)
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
            if (_drugShelves[i].DrugLeft.Value > 0)
            {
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
    /// <summary>
    /// There is no bound check, so callers should test PharmacyQueueFullCheck first.
    /// </summary>
    public void AddToPharmacyQueue(PatientControl patient)
    {
        patient.transform.SetParent(transform);
        patient.SetTarget(_pharmacyQueueSlots[_queueIndex]);
        _patientsInQueue[_queueIndex] = patient;
        _queueIndex++;
    }
    public bool PharmacyQueueFullCheck()
    {
        return _queueIndex == _pharmacyQueueSlots.Length;
    }
    public bool PatientInQueueCheck()
    {
        return _queueIndex > 0;
    }

    public void MovePatientToQueue(PatientControl patient)
    {
        patient.Reset();
        AddToPharmacyQueue(patient);
        // This removes the first reserve entry rather than searching for the patient, so the
        // patient passed in must be that entry.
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
            // Only the first _queueIndex entries are filled, and null slots are skipped.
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
        if (_onboardingArrow == null)
        {
            // The arrow is created once. After RemovePharmacyOnboarding destroys it, Unity's null
            // check treats the field as null, so a later call creates a new arrow.
            _onboardingArrow = ArrowManager.Instance.CreateOptionalArrow(transform.Find("LunchArrow"));
        }
    }
    public void RemovePharmacyOnboarding()
    {
        Destroy(_onboardingArrow);
    }
}
