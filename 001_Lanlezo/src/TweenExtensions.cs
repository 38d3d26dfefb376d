using System;
using DG.Tweening;
using UnityEngine;

public static class TweenExtensions
{
    /// <summary>
    /// Shows the object and tweens its local scale's y to the value, then calls back.
    /// </summary>
    public static void locScaleDOY(this GameObject obj, float endValue, float duration, Action onComplete)
    {
        obj.SetActive(true);
        Vector3 scale = obj.transform.localScale;
        obj.transform.DOScale(new Vector3(scale.x, endValue, scale.z), duration).OnComplete(() => onComplete());
    }
}
