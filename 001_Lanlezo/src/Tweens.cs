/*
 * Shared DOTween helpers for room-upgrade punches and for scaling objects in and out. Some of them
 * restore the original scale when they finish, so repeated calls start from the same size.
 */
using DG.Tweening;
using UnityEngine;

public static class Tweens
{
    public static void RoomUpgradeMeshPunchScale(Transform transform, System.Action action = null)
    {
        Vector3 originalScale = transform.localScale;

        // The punch affects only x and y, since the vector's z is 0. A vibrato of 0 gives a single
        // bounce over 0.5 seconds.
        transform.DOPunchScale(new Vector3(0.35f, 0.35f), 0.5f, vibrato: 0).OnComplete(() =>
        {
            action?.Invoke();
            // Restoring the scale after the callback undoes any leftover drift from the punch.
            transform.localScale = originalScale;
        });
    }

    public static void RoomUpgradeIconPunchScale(Transform transform)
    {
        transform.DOPunchScale(new Vector3(0.44f, 0.44f), 0.5f, vibrato: 0);
    }

    public static void ScaleUp(Transform transform, float duration)
    {
        transform.DOScale(Vector3.one, duration);
    }

    public static void ResetAndScaleUp(Transform transform, float duration)
    {
        // The object snaps to half size before growing to full size, so every call shows the same
        // pop.
        transform.localScale = Vector3.one * 0.5f;
        transform.DOScale(Vector3.one, duration);
    }

    public static void ScaleDown(Transform transform)
    {
        transform.DOScale(Vector3.zero, 0.4f);
    }

    public static void ScaleDownAndDisappear(Transform transform)
    {
        Vector3 originalScale = transform.localScale;

        transform.DOScale(Vector3.zero, 0.4f).OnComplete(() =>
        {
            transform.gameObject.SetActive(false);
            // Resetting the scale after deactivation means the next activation appears at the
            // original size, not at zero.
            transform.localScale = originalScale;
        });
    }
}
