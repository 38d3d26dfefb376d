/*
 * Animator parameter names hashed into ints, so that animator calls can pass an int instead of a
 * string. Each name must match a parameter in the animator controller that receives it.
 */
using UnityEngine;

public class AnimationHashParam
{
    /// <summary>
    /// These are static readonly rather than const because StringToHash runs at runtime. The hashes
    /// are computed once, when the class is first used.
    /// </summary>
    public static readonly int CARRY = Animator.StringToHash("Carry");
    public static readonly int WALKING = Animator.StringToHash("IsWalking");
    public static readonly int SITTING = Animator.StringToHash("Sitting");
    public static readonly int SELLING = Animator.StringToHash("Sell");
    public static readonly int HOVER = Animator.StringToHash("Hover");
    public static readonly int SPEECH = Animator.StringToHash("Speech");
    public static readonly int SOCIALIZE = Animator.StringToHash("Socialize");
    public static readonly int CHEER = Animator.StringToHash("Cheer");
    public static readonly int CLAP = Animator.StringToHash("Clap");
    public static readonly int IDLE = Animator.StringToHash("Idle");
    public static readonly int THROW = Animator.StringToHash("Throw");
    public static readonly int CATCH = Animator.StringToHash("Catch");
    public static readonly int CHANGE = Animator.StringToHash("Change");
    public static readonly int WAIT = Animator.StringToHash("Wait");
    public static readonly int TALK = Animator.StringToHash("Talk");
    public static readonly int OPENCASE = Animator.StringToHash("OpenCase");
    public static readonly int TREATMENT_START = Animator.StringToHash("TreatmentStarted");
    public static readonly int TREATMENT_FINISHED = Animator.StringToHash("TreatmentFinished");
}
