using UnityEngine;

/// <summary>
/// Marks the part of the hospital an expansion changes (an ER level, the pharmacy), for the objects
/// that point at it.
/// </summary>
public class ExpansionChanges : MonoBehaviour
{
}
