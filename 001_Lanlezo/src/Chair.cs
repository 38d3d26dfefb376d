using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class Chair : MonoBehaviour
{
    [SerializeField] private Transform _patientSitPos;

    public Transform PatientSitPos { get => _patientSitPos; }

    private bool _isUsed;

    private void Start()
    {
        PatientManager.Instance.AddFreeChair(this);
    }

    /// <summary>
    /// The patient walks to the seat; the chair is its own from now on.
    /// </summary>
    public void SetPatient(PatientControl patient)
    {
        patient.SetTarget(_patientSitPos);
        patient.SetChair(this);
    }

    public void ChairUsed()
    {
        _isUsed = true;
    }

    /// <summary>
    /// The chair is free again for the next patient, once however often it is called.
    /// </summary>
    public void FreeChair()
    {
        if (!_isUsed)
            return;
        _isUsed = false;
        PatientManager.Instance.AddFreeChair(this);
    }

    private void OnEnable()
    {
        StartCoroutine(DelayStart());
    }

    private System.Collections.IEnumerator DelayStart()
    {
        // Waits half a second after enabling before the bounce starts.
        yield return new WaitForSeconds(0.5f);
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0f);
        sequence.Append(transform.DOLocalMoveY(0.034f, 1f).SetEase(Ease.OutBack));
        sequence.AppendInterval(0.3f);
        // Join pairs the drop with the 0.3 s interval, so the drop begins as soon as the rise
        // ends.
        sequence.Join(transform.DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBack));
    }
}
