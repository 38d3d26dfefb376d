using UnityEngine;

/// <summary>
/// A place where an ad pop-up may appear; free again once its pop-up is gone.
/// </summary>
public class AdPoint : MonoBehaviour
{
    public bool SpawnAvailable { get; set; }
}
