using System.Collections.Generic;

/// <summary>
/// The ultrasound and MRI rooms: their spots are its children, and it rotates the patients treated there.
/// </summary>
public class UltraMRIManager : Singleton<UltraMRIManager>
{
    public Queue<PatientControl> MRIPatientPool { get; } = new Queue<PatientControl>();
}
