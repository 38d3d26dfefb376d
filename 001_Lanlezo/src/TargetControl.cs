using UnityEngine;

/// <summary>
/// A treatment spot of the schizophrenia ward: once used it stays so; its effect shows where a patient may go.
/// </summary>
public class TargetControl : MonoBehaviour
{
    [SerializeField] private ParticleSystem _vfx;

    public bool IsUsed { get; private set; }

    public void UsedTrue()
    {
        IsUsed = true;
    }

    public void HideVFX(bool hide)
    {
        if (hide)
            _vfx.Stop();
        else
            _vfx.Play();
    }
}
