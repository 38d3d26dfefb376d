using System.Collections.Generic;

/// <summary>
/// The patients lying on the ward's beds for a treatment together; it is finished once none is left.
/// </summary>
public class PatientTreatmentManager : Singleton<PatientTreatmentManager>
{
    public List<PatientControl> PatientsOnBeds { get; } = new List<PatientControl>();

    public bool IsMultipleTreatmentFinished()
    {
        return PatientsOnBeds.Count == 0;
    }
}
