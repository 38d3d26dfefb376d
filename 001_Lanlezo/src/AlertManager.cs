/*
 * Checks ExitPatientTracker's patients every frame to show a critical-patient button and its
 * warning colour. It also moves a Cinemachine camera to that patient or to a room. Update picks
 * one patient and stores it in _critPatient, which MoveCamToCritPatient reads later. Each camera
 * move turns the camera object off, sets Follow and LookAt to the target, and turns it back on.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Serialization;

public class AlertManager : Singleton<AlertManager>
{
    [SerializeField] CinemachineVirtualCamera _alertCam;
    private Transform _alertTarget;
    [SerializeField] GameObject _critPatientButton;
    [SerializeField] CritPatientWarning _critPatientWarning;
    private PatientControl _critPatient;
    [SerializeField] GameObject _medShelfButton;
    [SerializeField] Transform _medShelf;

    [SerializeField] GameObject _naviRedDot;

    private void Update()
    {
        // With an empty list the button is hidden, but _critPatient keeps its last value.
        if (ExitPatientTracker.Instance.PatientList.Count <= 0)
        {
            _critPatientButton.SetActive(false);
            return;
        }

        // The patient with the smallest MaxLyingTime is picked, whatever its LyingTime. With
        // limits of 10 and 20, the 10 one is checked even if the other has waited longer.
        if (ExitPatientTracker.Instance.PatientList.OrderBy(i => i.MaxLyingTime).FirstOrDefault() is not { } avPatient)
        {
            Debug.LogError($"{gameObject.name} - {nameof(Update)}() : avPatient is null!");
            return;
        }

        // Past the limit the text turns red, child 2 of the button is shown, and the death timer's
        // time left is copied every frame. The return skips the yellow check.
        if (avPatient.LyingTime > avPatient.MaxLyingTime)
        {
            _critPatientButton.SetActive(true);
            _critPatientWarning.WarningText.color = Color.red;
            _critPatientButton.transform.GetChild(2).gameObject.SetActive(true);
            _critPatient = avPatient;
            _critPatientWarning.TimeLeft = avPatient.DeathTimer.TimeLeft;
            return;
        }
        // At 70% or more of patience (for example 7 of 10), the button shows in yellow, and
        // this patient becomes the camera target too.
        if (avPatient.LyingTime/avPatient.MaxLyingTime >= 0.7f)
        {
            _critPatientButton.SetActive(true);
            _critPatientWarning.WarningText.color = Color.yellow;
            _critPatient = avPatient;
        }
    }

    public void MoveCamToCritPatient()
    {
        DeactivateCam();
        // _critPatient is set by the yellow and red branches in Update, which show the button.
        _alertTarget = _critPatient.PatientArrivalTarget;
        _alertCam.Follow = _alertTarget;
        _alertCam.LookAt = _alertTarget;
        ActivateCam();
        _critPatientButton.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void MoveCamToMedShelf()
    {
        MoveCamToRoom(_medShelf);
    }

    /// <summary>
    /// This ends like MoveCamToCritPatient by showing child 2 of the critical-patient button, so
    /// that button must have at least three children.
    /// </summary>
    public void MoveCamToRoom(Transform roomTransform)
    {
        DeactivateCam();
        _alertTarget = roomTransform;
        _alertCam.Follow = _alertTarget;
        _alertCam.LookAt = _alertTarget;
        ActivateCam();
        _critPatientButton.transform.GetChild(2).gameObject.SetActive(true);
    }

    private void ActivateCam()
    {
        _alertCam.gameObject.SetActive(true);
    }
    private void DeactivateCam()
    {
        _alertCam.gameObject.SetActive(false);
    }

    public void TurnOnRedDot()
    {
        _naviRedDot.SetActive(true);
    }
}
