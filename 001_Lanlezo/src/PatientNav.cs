using UnityEngine;

/// <summary>
/// A patient's place at a shared equipment: 0 is the one served next.
/// </summary>
public class PatientNav : MonoBehaviour
{
    public int EquipmentIndex;
}
