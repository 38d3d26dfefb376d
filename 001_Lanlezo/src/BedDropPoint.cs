using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A surgery bed patients are laid on; while one lies there its health runs down. The reserved ones are listed.
/// </summary>
public class BedDropPoint : MonoBehaviour
{
    public static List<BedDropPoint> reservedBeds = new List<BedDropPoint>();

    public List<PatientControl> _StackableList = new List<PatientControl>();
    public float health;
}
