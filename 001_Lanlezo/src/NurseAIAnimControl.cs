using UnityEngine;

/// <summary>
/// Plays treatment props and animator flags for one nurse. The animator and NurseAIControl are
/// taken from this object or its nearest parent that has them.
/// </summary>
public class NurseAIAnimControl : MonoBehaviour
{
    private NurseAIControl _nurseAIControl;
    private Animator _anim;
    [SerializeField] private Transform _pill;
    [SerializeField] private GameObject[] _treatmentObjects;
    private string _treatment;
    [SerializeField] private ParticleSystem _waterParticles;

    private void Awake()
    {
        _nurseAIControl = GetComponentInParent<NurseAIControl>();
        _anim = GetComponentInParent<Animator>();
    }

    public void PlayTreatmentAnimation()
    {
        _anim.SetBool("isTreating", true);
    }

    public void FinishTreatmentAnimation()
    {
        _anim.SetBool("isTreating", false);
    }

    public void PillJump()
    {
        StartCoroutine(JumpToPatient(_pill));
    }

    /// <summary>
    /// Moves the parent of obj, not obj itself, onto the bed's pills marker, then puts obj back at
    /// its stored local position.
    /// </summary>
    private System.Collections.IEnumerator JumpToPatient(Transform obj)
    {
        // Store the original parent and position
        Transform parent = obj.parent;
        Vector3 initialPos = obj.localPosition;
        // Waits a tenth of the next layer-0 state's length, so a 2 s state gives 0.2 s. With no
        // transition under way the length reads 0 and the wait is about one frame.
        yield return new WaitForSeconds(_anim.GetNextAnimatorStateInfo(0).length * .1f);
        parent.transform.SetParent(null);
        while (Vector3.Distance(parent.position, _nurseAIControl.Bed.bedReference.pillsMarker.position) > 0)
        {
            // Each frame covers 15 * deltaTime of the remaining gap, which is 25% at 60 fps.
            parent.position = Vector3.Lerp(parent.position, _nurseAIControl.Bed.bedReference.pillsMarker.position, 15f * Time.deltaTime);
            yield return null;
        }
        parent.position = _nurseAIControl.Bed.bedReference.pillsMarker.position;

        // Set the parent back and restore the initial local position
        parent.SetParent(obj);
        obj.localPosition = initialPos;
    }


    public void HideNeedle()
    {
        // Slot 0 holds whichever hand prop the current treatment uses. PourWater hides the same
        // slot.
        _treatmentObjects[0].SetActive(false);
    }

    public void HideJacket()
    {
        // Needs at least two entries in _treatmentObjects.
        _treatmentObjects[1].SetActive(false);
    }

    public void CancelTreatment()
    {
        _nurseAIControl.PatientAboutToDie();
    }

    public void ElectricDischarge()
    {
    }

    public void PourWater()
    {
        _treatmentObjects[0].SetActive(false);
        _waterParticles.Play();
    }
}
