using UnityEngine;

/// <summary>
/// Marks an object PoolManager hands out: the pool it goes back to, and Init, which runs each time it is
/// handed out.
/// </summary>
public class PoolObject : MonoBehaviour
{
    [SerializeField] private string _poolID;

    public string PoolID => _poolID;

    /// <summary>
    /// A pooled kind that keeps state overrides this to start afresh.
    /// </summary>
    public virtual void Init()
    {
    }
}
