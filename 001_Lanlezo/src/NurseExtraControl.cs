/*
 * Animates a character being treated on a bed. StartTreatment turns it toward the bed, plays the
 * sleep animation and starts the sleep effect a frame later. FinishTreatment stops the effect,
 * turns the character back to its Awake rotation and clears the animator flags.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public partial class NurseExtraControl : MonoBehaviour
{
    [SerializeField] Animator _anim;
    [SerializeField] private Transform _bed;
    [SerializeField] private ParticleSystem _sleepVFX;
    Quaternion _startRot;
    bool _isTreating;
    
    void Awake()
    {
        _startRot = transform.rotation;
    }
    
    IEnumerator TurnNeutral()
    {
        yield return 0;
        transform.DORotateQuaternion(_startRot, 0.2f);
    } 

    IEnumerator TurnToBed()
    {
        yield return 0;
        transform.DORotateQuaternion(Quaternion.LookRotation(_bed.position - transform.position, Vector3.up), 0.2f);
    }

    void SwitchTreatmentAnimation()
    {
        _anim.SetBool("Treating", true);
    }

    public void StartTreatment()
    {
        // Cancels any pending turn or effect start from an earlier call, so only the newest one
        // runs.
        StopAllCoroutines();
        StartCoroutine(TurnToBed());
        // The first call of a treatment fires SleepTrigger; a repeated call before FinishTreatment
        // sets IsLaydown instead.
        if (!_isTreating)
            _anim.SetTrigger("SleepTrigger");
        else
            _anim.SetBool("IsLaydown", true);
        _isTreating = true;
        StartCoroutine(ActivateVFX(_sleepVFX));

    }

    public void FinishTreatment()
    {
        StopAllCoroutines();
        _sleepVFX.Stop();
        StartCoroutine(TurnNeutral());
        _isTreating = false;
        _anim.SetBool("Treating", false);
        _anim.SetBool("IsLaydown", false);
    }

    /// <summary>
    /// The effect starts a frame after the treatment, with the turn to the bed.
    /// </summary>
    IEnumerator ActivateVFX(ParticleSystem vfx)
    {
        yield return 0;
        vfx.Play();
    }

    public void SwitchIdleAnimation()
    {
        _anim.SetTrigger("WakeTrigger");
    }
}
