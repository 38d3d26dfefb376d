/*
 * Relays calls to the PatientControl it references, each method passing straight to one method of
 * that patient. FinishDying, SplatBlood, TurnToDead and FinishRollOnBed go through _patientER, an
 * `as` cast. That cast is null unless the patient is a PatientER, so these four suit only patients
 * of that type.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class PatientAnimControl : MonoBehaviour
{
    [SerializeField]
    private PatientControl _patientControl;

    private PatientER _patientER
    {
        get => _patientControl as PatientER;
    }

    private void FinishGetOnBed()
    {
        _patientControl.FinishGetOnBed();
    }

    private void FinishGetOutOfBed()
    {
        _patientControl.FinishGetOutOfBed();
    }

    private void FinishGetOffChair()
    {
        _patientControl.FinishGetOffChair();
    }

    private void SpecialMesh()
    {
        _patientControl.SpecialMeshAnimEvent();
    }

    private void BackToNormal()
    {
        _patientControl.BackToNormal();
    }

    private void FinishDying()
    {
        _patientER.FinishDying();
    }

    private void SplatBlood()
    {
        _patientER.SplatBlood();
    }

    private void TurnToDead()
    {
        _patientER.TurnToDead();
    }

    private void FinishRollOnBed()
    {
        _patientER.FinishRollToBed();
    }

    public void HideSchizoObjects()
    {
        _patientControl.HideSchizoObjects();
    }

    public void HideBedSchizoObjects()
    {
        _patientControl.HideBedSchizoObjects();
    }
}
