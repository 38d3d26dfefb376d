using System.Collections.Generic;

/// <summary>
/// The patients whose treatment time is counting down; a patient whose illness changes leaves the list.
/// </summary>
public class CountDownSingle : Singleton<CountDownSingle>
{
    private readonly List<PatientControl> _timers = new List<PatientControl>();

    public void UpdateTimersList(PatientControl patient)
    {
        _timers.Remove(patient);
    }
}
