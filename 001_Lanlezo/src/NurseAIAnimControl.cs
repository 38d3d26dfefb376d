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

    /// <summary>
    /// The end of her treatment: the patient is treated, unless the player was quicker, and gets up
    /// to pay and leave (PatientControl.FinishGetOnBed); she goes back to her post.
    /// </summary>
    public void FinishTreatmentAnimation()
    {
        _anim.SetBool("isTreating", false);
        Bed bed = _nurseAIControl.Bed;
        if (bed.IsWaiting)
        {
            bed.CurrentPatient.PatientIllness.IsTreated = true;
            bed.CurrentPatient.FinishGetOnBed();
        }
        _nurseAIControl.ReturnToPost();
    }

    public void PillJump()
    {
        StartCoroutine(JumpToPatient(_pill));
    }

    /// <summary>
    /// Moves obj onto the patient on the bed, then puts it back under its parent at its stored local
    /// position.
    /// </summary>
    private System.Collections.IEnumerator JumpToPatient(Transform obj)
    {
        // Store the original parent and position
        Transform parent = obj.parent;
        Vector3 initialPos = obj.localPosition;
        // Waits a tenth of the next layer-0 state's length, so a 2 s state gives 0.2 s. With no
        // transition under way the length reads 0 and the wait is about one frame.
        yield return new WaitForSeconds(_anim.GetNextAnimatorStateInfo(0).length * .1f);
        obj.SetParent(null);
        while (Vector3.Distance(obj.position, _nurseAIControl.Bed.PatientStart.position) > 0.01f)
        {
            // Each frame covers 15 * deltaTime of the remaining gap, which is 25% at 60 fps. The
            // lerp never closes the gap exactly, so within a centimetre it is snapped below.
            obj.position = Vector3.Lerp(obj.position, _nurseAIControl.Bed.PatientStart.position, 15f * Time.deltaTime);
            yield return null;
        }
        obj.position = _nurseAIControl.Bed.PatientStart.position;

        // Set the parent back and restore the initial local position
        obj.SetParent(parent);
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
