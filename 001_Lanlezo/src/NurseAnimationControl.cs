/*
 * Sets the animator's two bool parameters, isTreating and isTransferring: each pose method changes
 * one of them, and ReturnIdle turns both off to go back to idle.
 */
using UnityEngine;

/// <summary>
/// The nurse animator's poses: idle, treating and carrying a bed.
/// </summary>
public class NurseAnimationControl : MonoBehaviour
{
    [SerializeField] private Animator _anim;

    public void ReturnIdle()
    {
        _anim.SetBool("isTreating", false);
        _anim.SetBool("isTransferring", false);
    }

    public void EnableTreatAnimation() => SetTreatAnimation(true);

    public void SetTreatAnimation(bool treat) => _anim.SetBool("isTreating", treat);

    /// <summary>
    /// Only isTransferring changes here and isTreating keeps its value, so ReturnIdle is the one
    /// call that clears both.
    /// </summary>
    public void EnableTransferAnimation() => _anim.SetBool("isTransferring", true);

    public void DisableTransferAnimation() => _anim.SetBool("isTransferring", false);
}
