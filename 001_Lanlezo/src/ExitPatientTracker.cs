using System.Collections.Generic;

/// <summary>
/// The ER patients lying on their beds, watched by AlertManager for the critical-patient warning.
/// </summary>
public class ExitPatientTracker : Singleton<ExitPatientTracker>
{
    public List<PatientER> PatientList = new List<PatientER>();
}
