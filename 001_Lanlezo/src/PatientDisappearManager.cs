using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Patients going home: each walks out to the hospital's door and is gone once there.
/// </summary>
public class PatientDisappearManager : Singleton<PatientDisappearManager>
{
    private readonly List<PatientControl> _leaving = new List<PatientControl>();

    public void AddDisappearedPatient(PatientControl patient)
    {
        patient.SetTarget(PatientManager.Instance.DoorOut);
        _leaving.Add(patient);
    }

    private void Update()
    {
        for (int i = _leaving.Count - 1; i >= 0; i--)
        {
            if (Vector3.Distance(_leaving[i].transform.position, PatientManager.Instance.DoorOut.position) > 1f)
                continue;
            Destroy(_leaving[i].gameObject);
            _leaving.RemoveAt(i);
            PatientManager.Instance.DecreasePatient();
        }
    }
}
