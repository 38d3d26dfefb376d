using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bodies taken off the ER beds wait here to be used again.
/// </summary>
public class DeadPatientPool : Singleton<DeadPatientPool>
{
    private readonly Queue<DeadPatientER> _pool = new Queue<DeadPatientER>();

    public void AddObj(DeadPatientER deadPatient)
    {
        _pool.Enqueue(deadPatient);
    }

    /// <summary>
    /// The cleaned bed's body goes back to the pool.
    /// </summary>
    public void ResetDeadPatient(Transform bed)
    {
        if (bed.GetComponent<BedER>().CurrentPatient is DeadPatientER body)
        {
            body.gameObject.SetActive(false);
            AddObj(body);
        }
    }
}
