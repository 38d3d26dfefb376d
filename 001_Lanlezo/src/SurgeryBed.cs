using System;

/// <summary>
/// The surgery beds, told when a level's patients are about to arrive.
/// </summary>
public static class SurgeryBed
{
    public static Action OnPatientReady;
}
