using UnityEngine;

/// <summary>
/// Marks a zone that an empty-handed player entering stops in; PlayerControl tells it by its type.
/// </summary>
public class RefutilZone : MonoBehaviour
{
}
