using UnityEngine;

/// <summary>
/// The day's play: where moving scenery is parented, and the patients come so far against the day's limit.
/// </summary>
public class GameplayManager : Singleton<GameplayManager>
{
    [SerializeField] private Transform _environment;
    public int Patients;
    public int PatientLimitInDay = 1;

    public Transform Environment => _environment;
}
