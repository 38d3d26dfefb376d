using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where returned beds and stacks are put down; each lands one slot higher per object queued here.
/// </summary>
public class PatientHolder : Singleton<PatientHolder>
{
    public Queue<GameObject> Queue { get; } = new Queue<GameObject>();
}
