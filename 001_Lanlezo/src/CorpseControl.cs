using DG.Tweening;
using UnityEngine;

/// <summary>
/// A body being carried: it jumps onto the place it is handed to.
/// </summary>
public class CorpseControl : MonoBehaviour
{
    [SerializeField] private float _transferDuration = 0.5f;

    public float TransferDuration => _transferDuration;

    public void SetTransfer(Transform target, int numJumps)
    {
        transform.SetParent(target);
        transform.DOLocalJump(Vector3.zero, 1f, numJumps, _transferDuration);
    }
}
