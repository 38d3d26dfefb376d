using System;
using DG.Tweening;
using PathCreation;
using UnityEngine;

/// <summary>
/// Rolls a bed (or the nurse pushing it) along a path from where it stands to a target.
/// </summary>
public static class BedMovement
{
    private const float Speed = 2f;

    public static VertexPath CreatePath(Transform target, Transform bed, bool evenRotation)
    {
        return new VertexPath(bed.position, target.position);
    }

    public static void FollowPathLine(Transform bed, VertexPath path, Action onEnd)
    {
        Vector3 end = path.GetPointAtDistance(path.length, EndOfPathInstruction.Stop);
        if (bed.parent != null)
            end = bed.parent.InverseTransformPoint(end);
        bed.DOLocalMove(end, path.length / Speed).SetEase(Ease.Linear).OnComplete(() => onEnd());
    }

    public static void FollowPathLineByNurse(NurseAIControl nurse, VertexPath path, Action onEnd)
    {
        FollowPathLine(nurse.transform, path, onEnd);
    }
}
