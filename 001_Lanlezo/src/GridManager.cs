using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The schizophrenia ward's layout: the parent of each target's spots, its reception desk and the bed patients it
/// rotates.
/// </summary>
public class GridManager : Singleton<GridManager>
{
    [SerializeField] private ReceptionDesk _receptionDesk;
    [SerializeField] private Transform _bedTargets;

    public Dictionary<Target, Transform> TransformList => new Dictionary<Target, Transform> { { Target.Bed, _bedTargets } };
    public Queue<PatientControl> BedPatientPool { get; } = new Queue<PatientControl>();
    public Queue<PatientER> PatientRespPool { get; } = new Queue<PatientER>();
    public Queue<PatientER> PatientElectPool { get; } = new Queue<PatientER>();
    public ReceptionDesk ReceptionDesk => _receptionDesk;
}
