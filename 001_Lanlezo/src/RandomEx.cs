using UnityEngine;

/// <summary>
/// Random placing helpers.
/// </summary>
public static class RandomEx
{
    /// <summary>
    /// A patient already stands within half a unit of the position.
    /// </summary>
    public static bool IsPositionOverlap(Vector3 position)
    {
        foreach (PatientControl patient in Object.FindObjectsOfType<PatientControl>())
            if (Vector3.Distance(patient.transform.position, position) < 0.5f)
                return true;
        return false;
    }
}
