/*
 * Runs the patient flow of a level: a countdown in Update spawns a patient whenever a bed is free.
 * The first patient of a level goes to a randomly chosen reception desk, and later ones go to an
 * idle queue. Free beds, occupied beds, free chairs, seated patients and free nurses are kept in
 * lists that other components fill through the Add methods and drain through the Get methods.
 * NextInChairQueue moves the front seated patient on, sometimes into surgery, and re-arms the
 * spawn timer. Every frame, free nurses are also sent to beds that are waiting for one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

/// <summary>
/// The execution order of -1 makes this manager's Start and Update run before those of scripts at
/// the default order.
/// </summary>
[DefaultExecutionOrder(-1)]
public class PatientManager : Singleton<PatientManager>
{
    /// <summary>
    /// When true, Update skips automatic spawning, but nurse dispatch still runs every frame.
    /// </summary>
    [SerializeField] private bool _isManual = false;
    /// <summary>
    /// Only StartSummoningPatient sets this, so the countdown in Update stays idle until that
    /// method first runs.
    /// </summary>
    private bool _isAutoSpawn = false;

    /// <summary>
    /// Gates the surgery roll in NextInChairQueue. EnableSurgery can switch it on at runtime.
    /// </summary>
    [SerializeField] private bool _isSurgeryEnabled = false;

    /// <summary>
    /// A bed moves from here to _occupiedBeds through GetFreeBed, and back through AddFreeBed.
    /// Neither Add method checks for duplicates.
    /// </summary>
    private List<Bed> _freeBeds = new List<Bed>();
    private List<Bed> _occupiedBeds = new List<Bed>();
    /// <summary>
    /// Handed out by GetBedMultiple, which should only be called while IsBedMultipleAvailable is
    /// true.
    /// </summary>
    [SerializeField] private BedMultiple _bedMultiple;

    private List<Chair> _freeChairs = new List<Chair>();
    /// <summary>
    /// Seated patients in arrival order. NextInChairQueue only ever takes index 0.
    /// </summary>
    private List<PatientControl> _patientsOnChair = new List<PatientControl>();

    public Transform DoorOut => _doorOut;

    [SerializeField] private Transform[] _spawnPoints;
    [SerializeField] private Transform _doorOut;
    [SerializeField] private Transform _firstSpawnPoint;
    private float _spawnInterval;
    private const float MIN_INTERVAL = 2f;
    private const float MAX_INTERVAL = 5f;

    /// <summary>
    /// Added to each rolled interval before the clamp. At 0, every interval stays within
    /// MIN_INTERVAL and MAX_INTERVAL unchanged.
    /// </summary>
    private float _spawnIntervalModifier = 0;
    
    /// <summary>
    /// Used as a queue: DispatchFreeNurses always takes the nurse at index 0.
    /// </summary>
    private List<NurseAIControl> _freeNurses = new List<NurseAIControl>();
    
    [SerializeField] ReceptionDesk _reception1;
    [SerializeField] ReceptionDesk _reception2;

    /// <summary>
    /// Uses activeInHierarchy, so this is also false when the tutorial object is active but one of
    /// its parents is not.
    /// </summary>
    public bool UpgradeTutorialActive => _upgradeTutorial.activeInHierarchy;
    [SerializeField] private GameObject _upgradeTutorial;
    
    /// <summary>
    /// When this is 0, the next spawn is treated as the first patient and sent to reception.
    /// SummonPatient, SummonSurgeryPatient and the public Increase and Decrease methods all change
    /// it.
    /// </summary>
    private int _totalPatientNum;
    private int _totalPatientSurgeryNum;

    [SerializeField]
    private Transform[] _spawnPointsOnLevelChanged;
    
    /// <summary>
    /// A percentage compared against a roll from 0 to 99. Start overwrites the serialized value.
    /// </summary>
    [SerializeField]private int SURGERY_SPAWN_RATE;

    private bool _surgeryFirstSpawn = true;
    private int _surgeryFirstSpawnCount = 2;


    /// <summary>
    /// Invoked once SummonPatientsOnLevelChanged has reached the level's start count.
    /// </summary>
    [SerializeField] private UnityEvent _afterFirstSpawnAction;

    /// <summary>
    /// Sends two patients to desks and calls NextInChairQueue straight away, instead of waiting for
    /// OnReceptionOccurred as SummonFirstPatient does.
    /// </summary>
    private void PatientTest()
    {
        var p1 = SummonPatient(_firstSpawnPoint.position, true);
        SetPatientToReceptionDesk(p1, ReceptionDeskCheck());
        NextInChairQueue();

        var p2 = SummonPatient(_firstSpawnPoint.position, true);
        SetPatientToReceptionDesk(p2, ReceptionDeskCheck());
        NextInChairQueue();
    }

    // Start is called before the first frame update
    void Start()
    {
        _totalPatientNum = 0;
        _totalPatientSurgeryNum = 0;
        
        // In bootcamp the rate is 100, so every roll below 100 (that is, every roll) picks
        // surgery.
        SURGERY_SPAWN_RATE = Bootcamp.Instance.IsBootcamp ? 100 : PoolManager.Instance.LevelPatientData.PatientSpawnChanceForSurgery;
        
        // Arms the first countdown. With no beds registered yet, the interval is only 1 s.
        StartSummoningPatient();
        
        // PatientCounter only yields once per frame and does nothing else.
        StartCoroutine(PatientCounter());
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isManual)
        {
            if (_isAutoSpawn)
            {
                _spawnInterval -= Time.deltaTime;

                if (_spawnInterval <= 0)
                {
                    // A patient is spawned only while a bed is free, then a new interval is rolled
                    // (1 s while none is). NextInChairQueue also resets this timer.
                    if (BedCheck())
                        SummonFirstPatient();
                    StartSummoningPatient();
                }
            }
        }

        // Runs even when _isManual is set.
        DispatchFreeNurses();
    }

    /// <summary>
    /// A free nurse goes to each bed whose patient waits for its treatment with no nurse sent yet.
    /// </summary>
    private void DispatchFreeNurses()
    {
        foreach (Bed bed in _occupiedBeds)
        {
            // Stops as soon as the nurses run out. Beds further down the list are handled on a
            // later frame.
            if (_freeNurses.Count == 0)
                return;
            if (bed.IsWaiting && bed.AssignedNurse == null)
            {
                // The nurse is removed from the free list before being sent, so the same nurse
                // cannot be given to a second bed in this loop.
                bed.AssignedNurse = _freeNurses[0];
                _freeNurses.RemoveAt(0);
                bed.AssignedNurse.GoToPatientBed(bed);
            }
        }
    }

    //INTERACTIONS-------------------------------------------------------------------
    public void IncreasePatient()
    {
        _totalPatientNum++;
    }

    public void DecreasePatient()
    {
        _totalPatientNum--;
    }

    public void DecreasePatientSurgery()
    {
        _totalPatientSurgeryNum--;
    }
    //INTERACTIONS-------------------------------------------------------------------


    private int GetRandomBasicIllnessIndex()
    {
        //הגרלה: לגלות איזה סוג של חולה יגרל
        int randomBasicIllnessIndex;

        // The thresholds are cumulative. For example, with first = 50 and second = 30, rolls 0–49
        // give index 0, rolls 50–79 give index 1, and rolls 80–99 give index 2.
        if (PoolManager.Instance.LevelPatientData.Basic.Length > 1)
        {
            int rand = UnityEngine.Random.Range(0, 100);

            if (rand < PoolManager.Instance.LevelPatientData.PatientSpawnChanceForFirstIllness)
                randomBasicIllnessIndex = 0;
            else if (rand < PoolManager.Instance.LevelPatientData.PatientSpawnChanceForSecondIllness +
                     PoolManager.Instance.LevelPatientData.PatientSpawnChanceForFirstIllness)
                randomBasicIllnessIndex = 1;
            else
                randomBasicIllnessIndex = 2;
        }
        else
        {
            // With only one basic illness, no roll is made.
            randomBasicIllnessIndex = 0;
        }

        return randomBasicIllnessIndex;
    }

    private int GetRandomSurgeryIllnessIndex()
    {
        //הגרלה: לגלות איזה סוג של חולה יגרל
        int randomSurgeryIllnessIndex;

        if (PoolManager.Instance.LevelPatientData.Surgery.Length > 1)
        {
            int rand = Random.Range(0, 100);

            // For example, with a chance of 70, rolls 0–69 give index 0 and rolls 70–99 give index
            // 1.
            if (rand < PoolManager.Instance.LevelPatientData.PatientSpawnChanceForFirstSurgery)
                randomSurgeryIllnessIndex = 0;
            else
                randomSurgeryIllnessIndex = 1;
        }
        else
        {
            randomSurgeryIllnessIndex = 0;
        }

        return randomSurgeryIllnessIndex;
    }

    private Transform GetSpawnPoint()
    {
        int spawnPointsTotalCount = _spawnPoints.Length;

        // The integer max is exclusive, so with 4 points the index is 0 to 3.
        int randomSpawnPoint = UnityEngine.Random.Range(0, spawnPointsTotalCount); //טווח: 0 - 3

        return _spawnPoints[randomSpawnPoint];
    }

    //SUMMON PATIENTS-------------------------------------------------------------------
    public void StartSummoningPatient()
    {
        // Example: a roll of 4.2 with a modifier of 0 stays 4.2. A roll of 4 with a modifier of 2
        // gives 6, which is clamped to 5.
        if (_freeBeds.Count > 0)
        {
            float randomInterval =
                UnityEngine.Random.Range(MIN_INTERVAL, MAX_INTERVAL) + _spawnIntervalModifier;

            _spawnInterval = Mathf.Clamp(randomInterval, MIN_INTERVAL, MAX_INTERVAL);

            _isAutoSpawn = true;
        }
        else
        {
            // No bed is free, so Update checks again after a short 1 s wait instead of a full
            // interval.
            _spawnInterval = 1f;

            _isAutoSpawn = true;
        }
    }

    private void SummonFirstPatient()
    {
        //טיפול בחולה ליד המזכירות שלא היה מעבר
        if (_totalPatientNum == 0)
        {
            Transform spawnPoint = _firstSpawnPoint;

            PatientControl patient = SummonPatient(spawnPoint.position, true);

            // Early in bootcamp, the patient is spawned but not sent to a desk, and
            // NextInChairQueue is not hooked to it.
            if (Bootcamp.Instance.IsBootcamp && Bootcamp.Instance.State <= BootcampState.PICTURE_SEQUENCE)
                return;
            
            SetPatientToReceptionDesk(patient, ReceptionDeskCheck()); //סדרה: מגרילה לאיזו מזכירות

            patient.OnReceptionOccurred += NextInChairQueue; //עובר את המזכירות
        }
        else
        {
            // Non-first patients spawn at a random point and wait in the idle queue, not at
            // reception.
            Transform spawnPoint = GetSpawnPoint();

            PatientControl patient = SummonPatient(spawnPoint.position);

            patient.MoveToIdleQueue();
        }
    }

    private PatientControl SummonPatient(Vector3 spawnPoint, bool isFirstPatient = false)
    {
        //טיפול בחולה ליד המזכירות
        PatientControl patient = Instantiate(PoolManager.Instance.LevelPatientData.PatientPrefab,
            spawnPoint, Quaternion.identity).GetComponent<PatientControl>();
        
        // IsFirstPatient depends only on the counter. The isFirstPatient parameter sets
        // isReceptionTime instead.
        if (_totalPatientNum == 0)
            patient.IsFirstPatient = true;

        patient.isReceptionTime = isFirstPatient;

        int randomBasicIllnessIndex = GetRandomBasicIllnessIndex();
        Debug.Log("Spawn RandomBasicIllnessIndex: " + randomBasicIllnessIndex);
        patient.InitPatient(PoolManager.Instance.LevelPatientData.GetBasicIllness(randomBasicIllnessIndex)); //סדרה: החולה מקבל מחלה
        patient.illnessIndex = randomBasicIllnessIndex;
        // A null surgery marks this as a basic patient. SummonSurgeryPatient sets a real one.
        patient.SetSurgery(null);

        patient.SetSkinMaterial(); //VFX
        patient.SetAttributes(); //סדרה

        if (patient.isReceptionTime)
        {
            // NextInChairQueue is hooked up only if ExitFree has no handler yet, so it is never
            // added twice.
            if (patient.GetComponent<PatientControl>().ExitFree == null)
                patient.GetComponent<PatientControl>().ExitFree += NextInChairQueue;
        }


        // The counter is incremented last, so the first-patient check above sees the count from
        // before this spawn.
        _totalPatientNum++;

        return patient;
    }

    public IEnumerator SummonPatientsOnLevelChanged()
    {
        _spawnPointsOnLevelChanged = PoolManager.Instance.LevelPatientData.SpawnPoints;

        // Copies by index. _spawnPoints must be at least as long as the level's array, or the copy
        // throws.
        for (int spawnIdex = 0; spawnIdex < _spawnPointsOnLevelChanged.Length; spawnIdex++)
        {
            _spawnPoints[spawnIdex] = _spawnPointsOnLevelChanged[spawnIdex];
        }

        int amountOfPatientsAtStart = PoolManager.Instance.LevelPatientData.AmountOfPatientsAtStart;
        
        SurgeryBed.OnPatientReady?.Invoke();

        // Polls every 0.5 to 1 s. While no bed is free nothing spawns, but the loop keeps waiting.
        // DecreasePatient calls can push the end further away.
        while (_totalPatientNum < amountOfPatientsAtStart)
        {
            if (_freeBeds.Count > 0)
                SummonFirstPatient();

            float randomInterval = UnityEngine.Random.Range(0.5f, 1);
            yield return new WaitForSeconds(randomInterval);
        }

        _afterFirstSpawnAction?.Invoke();
    }

    /// <summary>
    /// Needs at least one occupied bed. Otherwise it spawns nothing and returns null.
    /// </summary>
    private PatientControl SummonFirstSurgeryPatient()
    {
        if (_occupiedBeds.Count > 0)
        {
            //טיפול בחולה ליד המזכירות
            Transform spawnPoint = _firstSpawnPoint;
            PatientControl patient = SummonPatient(spawnPoint.position, true);
            SetPatientToReceptionDesk(patient, ReceptionDeskCheck()); //סדרה: מגרילה לאיזו מזכירות
            patient.OnReceptionOccurred +=
                NextInChairQueue; //סדרה עובר את המזכירות ומגרילה אם יעבור לניתוח או למצבת המתנה

            return patient;
        }

        return default;
    }

    /// <summary>
    /// Gives the patient both a basic and a surgery illness. Unlike SummonPatient, it leaves
    /// IsFirstPatient and isReceptionTime untouched.
    /// </summary>
    private PatientControl SummonSurgeryPatient(Vector3 spawnPoint)
    {
        //טיפול בחולה ליד המזכירות
        PatientControl patient = Instantiate(PoolManager.Instance.LevelPatientData.PatientPrefab, spawnPoint,
            Quaternion.identity).GetComponent<PatientControl>();

        int randomBasicIllnessIndex = GetRandomBasicIllnessIndex();
        patient.InitPatient(PoolManager.Instance.LevelPatientData.GetBasicIllness(randomBasicIllnessIndex)); //סדרה: החולה מקבל מחלה
        patient.illnessIndex = randomBasicIllnessIndex;

        int randomSurgeryIllnessIndex = GetRandomSurgeryIllnessIndex();
        patient.SetSurgery(PoolManager.Instance.LevelPatientData.GetSurgeryIllness(randomSurgeryIllnessIndex));
        patient.surgeryIllnessIndex = randomSurgeryIllnessIndex;

        patient.SetSkinMaterial(true); //VFX
        patient.SetAttributes(); //סדרה

        _totalPatientNum++;

        return patient;
    }

    private void SetPatientToReceptionDesk(PatientControl patient, ReceptionDesk receptionDesk)
    {
        //טיפול בחולה ליד המזכירות
        receptionDesk.SetPatientToTalk(patient);
    }

    public void SetPatientToChair(PatientControl patient)
    {
        // GetFreeChair throws when no chair is free, so callers should check FreeChairCheck first.
        Chair chair = GetFreeChair();
        chair.SetPatient(patient);
        AddPatientToChairList(patient);
    }

    public void AddPatientToChairList(PatientControl patient)
    {
        _patientsOnChair.Add(patient);
    }
    //SUMMON PATIENTS-------------------------------------------------------------------

    //RECEPTION-------------------------------------------------------------------------
    private IEnumerator PatientCounter()
    {
        while (true)
        {
            yield return null;
        }
    }

    private ReceptionDesk ReceptionDeskCheck()
    {
        // The integer Range excludes its upper bound, so this is 0 or 1, giving each desk half the
        // patients. NewTimeEnd is called on the chosen desk before it is returned.
        if (Random.Range(0, 2) == 0)
        {
            _reception1.NewTimeEnd();
            return _reception1;
        }
        else
        {
            _reception2.NewTimeEnd();
            return _reception2;
        }
    }
    //RECEPTION-------------------------------------------------------------------------

    //BED-------------------------------------------------------------------------
    /// <summary>
    /// The bed is free (again): it is no longer counted as occupied.
    /// </summary>
    public void AddFreeBed(Bed bed)
    {
        // Remove does nothing if the bed was not listed as occupied.
        _occupiedBeds.Remove(bed);
        _freeBeds.Add(bed);
    }

    public bool BedCheck()
    {
        return _freeBeds.Count > 0;
    }

    public Bed GetFreeBed()
    {
        // Throws on an empty list, so call BedCheck first. The bed is taken from the front and
        // moved to the occupied list.
        Bed bed = _freeBeds[0];

        _freeBeds.Remove(bed);

        _occupiedBeds.Add(bed);

        return bed;
    }
    //BED-------------------------------------------------------------------------

    //OCCUPIED------------------------------------------------------------------
    public void AddOccupiedBed(Bed bed)
    {
        // Does not remove the bed from _freeBeds.
        _occupiedBeds.Add(bed);
    }

    private Bed GetOccupiedBed()
    {
        // Takes the oldest occupied bed but does not return it to the free list.
        Bed bed = _occupiedBeds[0];

        _occupiedBeds.Remove(bed);

        return bed;
    }

    public bool CheckOccupiedBed(Bed bed)
    {
        return _occupiedBeds.Contains(bed);
    }
    //OCCUPIED------------------------------------------------------------------

    //FREEBED--------------------------------------------------------------------
    public bool CheckFreeBed(Bed bed)
    {
        return _freeBeds.Contains(bed);
    }
    //FREEBED--------------------------------------------------------------------

    //NURSE-------------------------------------------------------------------------
    public void AddFreeNurse(NurseAIControl nurse)
    {
        _freeNurses.Add(nurse);
    }
    //NURSE-------------------------------------------------------------------------

    //CHAIR-------------------------------------------------------------------------
    public void AddFreeChair(Chair chair)
    {
        _freeChairs.Add(chair);
    }

    public bool FreeChairCheck()
    {
        return _freeChairs.Count > 0;
    }

    public Chair GetFreeChair()
    {
        Chair chair = _freeChairs[0];

        _freeChairs.Remove(chair);

        return chair;
    }
    //CHAIR-------------------------------------------------------------------------

    public void NextInChairQueue()
    {
        // Nothing moves without both a free bed and a seated patient.
        if (!BedCheck() || _patientsOnChair.Count == 0)
            return;

        // A patient not flagged IsFirstPatient moves on only while at least two beds are free, so
        // only a first patient can take the last free bed.
        if (!_patientsOnChair[0].IsFirstPatient && _freeBeds.Count == 1)
            return;

        // Only patients not flagged IsFirstPatient can be rolled into surgery. For example, with a
        // rate of 30, rolls 0–29 pick surgery.
        if (!_patientsOnChair[0].IsFirstPatient && _isSurgeryEnabled)
        {
            int rand = Random.Range(0, 100);

            if (rand < SURGERY_SPAWN_RATE)
            {
                // Surgery is started only while some bed is occupied. Otherwise the patient takes
                // the normal path below.
                if (_occupiedBeds.Count > 0)
                {
                    _patientsOnChair[0].StartSurgeryProcess();
                    _patientsOnChair.RemoveAt(0);

                    // The timer is re-armed after 5 s through DOTween. Until then, the previous
                    // countdown keeps running.
                    DOVirtual.DelayedCall(5, () => StartSummoningPatient());

                    return;
                }
            }
        }

        // Normal path: the front patient moves on and the timer is re-armed at once.
        _patientsOnChair[0].MoveToNextFreeChair();
        _patientsOnChair.RemoveAt(0);

        StartSummoningPatient();
    }
    //RECEPTION-------------------------------------------------------------------------

    public void MoveToReceptionDesk(PatientControl patient)
    {
        patient.MoveToReception();
    }

    public void EnableSurgery()
    {
        _isSurgeryEnabled = true;
        // Re-arms the timer with a fresh interval as soon as surgery is enabled.
        StartSummoningPatient();
    }

    public Bed GetBedMultiple()
    {
        // Runs even if the bed is not free. In that case Remove does nothing and the bed is added
        // to the occupied list a second time.
        _freeBeds.Remove(_bedMultiple);
        _occupiedBeds.Add(_bedMultiple);

        return _bedMultiple;
    }

    public bool IsBedMultipleAvailable()
    {
        // True only while _bedMultiple is in the free list, which is the condition GetBedMultiple
        // expects.
        return _freeBeds.Contains(_bedMultiple);
    }
}
