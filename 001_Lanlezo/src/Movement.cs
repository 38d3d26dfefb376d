using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Where a nurse walks: her post (target point), the exit, the med nurse point, and the place she
/// carries a bed to.
/// </summary>
public class Movement : MonoBehaviour
{
    [SerializeField] private NavMeshAgent _agent;
    [SerializeField] private Transform _targetPoint;
    [SerializeField] private Transform _exitPoint;
    [SerializeField] private Transform _medNursePoint;
    private Vector3 _targetPos;
    private bool _transferMode;

    public PathCreation.PathCreator PathCreator;
    public Transform Target;
    public Transform WaitPointControl;

    public Vector3 TargetPos => _targetPos;
    public Transform TargetPointTrans => _targetPoint;
    public Vector3 ExitPos => _exitPoint.position;
    public Transform ExitPointTrans => _exitPoint;
    public Transform MedNursePoint => _medNursePoint;
    public bool IsMoving => _agent.hasPath && _agent.remainingDistance > _agent.stoppingDistance;

    public void ResetTargetPos() => _targetPos = transform.position;

    public void SetTargetPos(bool toPost)
    {
        if (toPost)
            _targetPos = _targetPoint.position;
    }

    public void UpdateTargetPos() => _agent.SetDestination(_targetPos);

    public void SetAgentDes(Transform target) => _agent.SetDestination(target.position);

    public void EnableTransferMode(bool enable) => _transferMode = enable;

    /// <summary>
    /// The transfer nurse walks to the ER bed to take it.
    /// </summary>
    public void Transfer(BedER bed, bool withPatient, GameObject attachment, NurseAIControl nurse)
    {
        EnableTransferMode(withPatient);
        Target = bed.ERBedPos;
        SetAgentDes(Target);
    }
}
