using System.Collections;
using UnityEngine;

/// <summary>
/// Sends the pooled ambulance along its path with an ER patient whenever the ER bed is free, and
/// the ambulance nurse to bring the patient to the bed.
/// </summary>
public class AmbulanceManager : Singleton<AmbulanceManager>
{
    [SerializeField] private PathCreation.PathCreator[] _paths;
    [SerializeField] private NurseAmbulanceControl _nurse;
    [SerializeField] private BedER _bed;
    [SerializeField] private PatientER _patient;
    [SerializeField] private Transform _patientDoor;
    [SerializeField] private float _interval = 3f;
    [SerializeField] private CorpseCleanerControl _corpseCleaner;

    private void Start()
    {
        StartCoroutine(SendAmbulances());
    }

    private IEnumerator SendAmbulances()
    {
        while (true)
        {
            yield return new WaitForSeconds(_interval);
            yield return new WaitUntil(() => !_bed.PatientOnBed);
            AmbulanceControl ambulance = PoolManager.Instance.GetObject(PoolID.Ambulance).GetComponent<AmbulanceControl>();
            ambulance.SetPaths(_paths);
            ambulance.InitAmbulanceFirst(_paths[0].transform);
            Debug.Log("Ambulance: on its way to the ER");
            yield return new WaitWhile(() => ambulance.gameObject.activeSelf);
            PoolManager.Instance.ReturnObject(ambulance.gameObject);
            // The last patient may still be in the hospital, taken to a ward bed: the ambulance brings a new one.
            if (_patient.gameObject.activeSelf) _patient = Instantiate(_patient);
            _patient.transform.SetPositionAndRotation(_patientDoor.position, _patientDoor.rotation);
            _patient.PatientNum = 1;
            _patient.InitPatient(PoolManager.Instance.LevelPatientData.GetERIllness(0));
            _patient.SetBed(_bed);
            _nurse.SetPatient(_patient, _bed);
            _nurse.GoToAmbulance();
            Debug.Log("Ambulance: a patient at the ER door");
        }
    }

    public void SendCorpseCleaner(BedER bed)
    {
        _corpseCleaner.GoToCorpse(bed);
        Debug.Log("Corpse cleaner: on her way to " + bed.name);
    }
}
