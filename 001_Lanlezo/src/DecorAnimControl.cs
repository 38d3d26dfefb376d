using UnityEngine;

/// <summary>
/// Drives a decor Animator with the "StartTreat" and "FinishTreat" triggers and can switch it on or
/// off. Context menu entries fire both triggers from the Inspector.
/// </summary>
public class DecorAnimControl : MonoBehaviour
{
    [SerializeField] Animator _anim;
    private bool _isTreating;

    [ContextMenu("StartTreatment")]
    public void StartTreatment()
    {
        _anim.SetTrigger("StartTreat");
    }

    public void SetEnable(bool enable)
    {
        _anim.enabled = enable;
    }

    [ContextMenu("FinishTreatment")]
    public void FinishTreatment()
    {
        _anim.SetTrigger("FinishTreat");
    }
}
