using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The walking part of a nurse that takes orders: sent to a target, she walks there and, once
/// arrived, runs Action (or the step OnPreventAbortion gave for her current walk).
/// </summary>
public class Person : MonoBehaviour
{
    [SerializeField] private NavMeshAgent _agent;
    private Action _onArrival;

    public Action Action;
    public NavMeshAgent Agent => _agent;
    public bool IsWalking { get; private set; }

    /// <summary>
    /// The order: walk from the zone that gave it to the target.
    /// </summary>
    public void OnReceiveOrder(Zone zone, Transform target, Collider collider)
    {
        _agent.SetDestination(target.position);
        OnPreventAbortion(() => Action?.Invoke());
    }

    /// <summary>
    /// The walk under way ends with this step, unless a new order replaces it.
    /// </summary>
    public void OnPreventAbortion(Action onArrival)
    {
        _onArrival = onArrival;
        IsWalking = true;
    }

    private void Update()
    {
        if (!IsWalking || _agent.remainingDistance > _agent.stoppingDistance + .1f) return;
        IsWalking = false;
        _onArrival?.Invoke();
    }
}
