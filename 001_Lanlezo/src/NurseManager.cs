using UnityEngine;

/// <summary>
/// The bed the ER nurses serve.
/// </summary>
public class NurseManager : Singleton<NurseManager>
{
    [SerializeField] private Bed _bed;

    public Bed Bed => _bed;
}
