using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A reception desk: one patient at a time comes to talk to it. Once the player has checked that patient in, it
/// goes on to a chair (or straight to a bed) and the desk calls another, at random, of the patients waiting.
/// </summary>
public class ReceptionDesk : MonoBehaviour
{
    /// <summary>
    /// The patients waiting for a desk to call them, shared by the desks.
    /// </summary>
    public static List<PatientControl> IdleQueue = new List<PatientControl>();

    private PatientControl _patient;

    /// <summary>
    /// A scene's desks start with no one waiting: the patients of the scene left behind are gone.
    /// </summary>
    private void Awake()
    {
        IdleQueue.Clear();
    }

    /// <summary>
    /// The patient talking to the desk stands at it.
    /// </summary>
    public bool PatientArrived => _patient != null && Vector3.Distance(_patient.transform.position, transform.position) < 2f;

    /// <summary>
    /// The talk under way ends to make room for a new patient: the one at the desk goes back to waiting.
    /// </summary>
    public void NewTimeEnd()
    {
        if (_patient != null)
            IdleQueue.Add(_patient);
        _patient = null;
    }

    public void SetPatientToTalk(PatientControl patient)
    {
        _patient = patient;
        patient.SetReceptionDesk(this);
        patient.MoveToReception();
    }

    /// <summary>
    /// Checks the patient at the desk in: it takes a free chair if there is one and joins the queue for the
    /// beds, which may send it on at once. The desk then calls a waiting patient.
    /// </summary>
    public void InvokeRandomPatient(Action onCheckedIn)
    {
        PatientControl patient = _patient;
        _patient = null;
        if (PatientManager.Instance.FreeChairCheck())
            PatientManager.Instance.SetPatientToChair(patient);
        else
            PatientManager.Instance.AddPatientToChairList(patient);
        patient.OnReceptionOccurred?.Invoke();
        CallRandomPatient();
        onCheckedIn?.Invoke();
    }

    private void Update()
    {
        if (_patient == null)
            CallRandomPatient();
    }

    private void CallRandomPatient()
    {
        if (IdleQueue.Count == 0)
            return;
        PatientControl next = IdleQueue[Random.Range(0, IdleQueue.Count)];
        IdleQueue.Remove(next);
        SetPatientToTalk(next);
    }
}
