using UnityEngine;

/// <summary>
/// The body left on an ER bed: the bed grows to carry it and its cross mark shows.
/// </summary>
public class DeadPatientER : PatientER
{
    public void BedWillBeSizeUp()
    {
        _bed.transform.localScale *= 1.1f;
    }

    public void AnimationCross(bool isOn)
    {
        _anim.SetBool("Cross", isOn);
    }
}
