using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

/// <summary>
/// A progression column from the pool: the progression it shows and the stack it drops onto. Once
/// landed it dissolves and goes back to the pool.
/// </summary>
public class Unlock : MonoBehaviour
{
    public IntVariable progression;
    public GameObject stackPosition;

    public void Dissolve()
    {
        transform.DOScale(Vector3.zero, 0.4f).OnComplete(() =>
        {
            transform.localScale = Vector3.one;
            PoolManager.Instance.ReturnObject(gameObject);
        });
    }
}
