using UnityEngine;

/// <summary>
/// Marks a zone where an empty-handed player entering takes control back; PlayerControl tells it by its type.
/// </summary>
public class RefutilZone : MonoBehaviour
{
}
