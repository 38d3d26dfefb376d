/// <summary>
/// Joins a patient lying on a ward bed to the treatment the beds share.
/// </summary>
public class PatientMultipleTreatmentManager : Singleton<PatientMultipleTreatmentManager>
{
    public void PatientTreatmentTimeAdd(PatientControl patient)
    {
        patient.IsMultipleTreated = true;
        PatientTreatmentManager.Instance.PatientsOnBeds.Add(patient);
    }
}
