using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene references of an ER upgrade; shown when the upgrade is bought, it raises the ER upgrade event.
/// </summary>
public class UpgradeERInfo : MonoBehaviour
{
    public Transform camRootTransform;
    public List<Transform> bedTransforms;
    public ExpansionChanges expansionChanges;

    private void OnEnable()
    {
        EREvent.onErUpgrade?.Invoke();
    }
}
