using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds scene references only and has no behaviour of its own.
/// </summary>
public class UpgradeERInfo : MonoBehaviour
{
    public Transform camRootTransform;
    public List<Transform> bedTransforms;
    public ExpansionChanges expansionChanges;
}
