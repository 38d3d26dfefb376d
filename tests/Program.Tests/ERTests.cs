/*
 * Drives the game scene's emergency room through the engine loop and checks the ambulance, its
 * nurse and the ER bed by their positions, flags and timers. Each test loads the "Game" scene and
 * steps one 1/60 s frame so the scene's objects run their start-up before any lookup. RunUntil and
 * EngineLoop.Run then advance simulated time while the player is moved by stick input. The Bed and
 * Nurse properties search the scene again on every read, so they follow whatever the scene holds
 * at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The emergency room in the game scene: the ambulance, its nurse and the ER bed.</summary>
public class ERTests : EngineTest
{
    /// <summary>
    /// FindObjectOfType with true also searches inactive objects, which the ward test needs while
    /// the ER bed is hidden after handing its patient on.
    /// </summary>
    private static BedER Bed => UnityEngine.Object.FindObjectOfType<BedER>(true);
    private static Transform Nurse => UnityEngine.Object.FindObjectOfType<NurseAmbulanceControl>().transform;

    private static void LoadGame()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Step(1f / 60f);
    }

    [Fact]
    public void AmbulanceBringsPatientToERBed()
    {
        LoadGame();
        AmbulanceControl ambulance = null;
        // The assignment inside the lambda captures the ambulance as soon as it spawns, so every
        // later step uses that same instance.
        RunUntil(() => (ambulance = UnityEngine.Object.FindObjectOfType<AmbulanceControl>()) != null, 5f);
        float x = ambulance.transform.position.x;
        EngineLoop.Run(0.5f);
        Assert.True(ambulance.transform.position.x > x, "the ambulance drives its path");
        // After the drive the ambulance object must go inactive; half a second later the nurse
        // must be more than 1 unit from her ER post.
        RunUntil(() => !ambulance.gameObject.activeSelf, 5f);
        EngineLoop.Run(0.5f);
        Assert.True(Vector3.Distance(Nurse.position, GameScene.ERPostAt) > 1f, "the nurse sets off");
        // Both fields must hold the same patient: CurrentPatientER alone is not enough, the bed's
        // general CurrentPatient must have been handed the same object.
        RunUntil(() => Bed.CurrentPatientER != null && Bed.CurrentPatient == Bed.CurrentPatientER, 10f);
        Assert.Equal(GameScene.ERBedAt, Bed.CurrentPatientER.transform.position);
        Assert.False(Bed.CurrentPatientER.IsCritical);
        // The nurse then has to come back to within 0.1 of the post she left.
        RunUntil(() => Vector3.Distance(Nurse.position, GameScene.ERPostAt) < 0.1f, 10f);
    }

    [Fact]
    public void UntreatedPatientTurnsCriticalThenDies()
    {
        LoadGame();
        RunUntil(() => Bed.CurrentPatientER != null && Bed.CurrentPatient == Bed.CurrentPatientER, 20f);
        PatientER patient = Bed.CurrentPatientER;
        // Timing trace: 59 s after lying down she is not yet critical and by 60.5 s she is, so the
        // switch falls in that 1.5 s window; the dead timer then shows 18–19.5 s left.
        EngineLoop.Run(59f);
        Assert.False(patient.IsCritical);
        EngineLoop.Run(1.5f);
        Assert.True(patient.IsCritical);
        Assert.True(Bed.DeadTimer.isActiveAndEnabled);
        Assert.InRange(Bed.DeadTimer.TimeLeft, 18f, 19.5f);
        // The value returned here, from the critical check to IsCritical clearing, must be 18–20
        // s, matching the timer; the cross icon and corpse cleaning that follow show that it
        // cleared through death, not treatment.
        float dies = RunUntil(() => !patient.IsCritical, 25f);
        Assert.InRange(dies, 18f, 20f);
        Assert.False(Bed.DeadTimer.isActiveAndEnabled);
        Assert.True(GameObject.Find("CrossIcon").activeSelf);
        // Looked up here while it is active, since GameObject.Find returns active objects only.
        Transform cleaner = GameObject.Find("CorpseCleaner").transform;
        RunUntil(() => !Bed.PatientOnBed, 15f);
        Assert.False(patient.gameObject.activeSelf);
        Assert.True(GameObject.Find("CleanIcon").activeSelf);
        RunUntil(() => Vector3.Distance(cleaner.position, GameScene.CleanerAt) < 0.3f, 15f);
        // The same PatientER object is reused: once the cleaner is back, that instance returns
        // active to the ER bed.
        RunUntil(() => Bed.CurrentPatientER == patient && Bed.CurrentPatient == patient && patient.gameObject.activeSelf, 20f);
    }

    [Fact]
    public void CriticalPatientTreatedInTimeLives()
    {
        LoadGame();
        RunUntil(() => Bed.CurrentPatientER != null && Bed.CurrentPatient == Bed.CurrentPatientER, 20f);
        PatientER patient = Bed.CurrentPatientER;
        RunUntil(() => patient.IsCritical, 61f);
        Joystick stick = UnityEngine.Object.FindObjectOfType<Joystick>();
        // Each tuple is horizontal input, vertical input and seconds held: 4.8 s down, 1.2 s
        // right, then 3 s with the stick released so the player stands in the ER bed's zone.
        foreach (var (h, v, seconds) in new[] { (0f, -1f, 4.8f), (1f, 0f, 1.2f), (0f, 0f, 3f) })
        {
            stick.SetInput(h, v);
            EngineLoop.Run(seconds);
        }
        Assert.True(patient.PatientIllness.IsTreated);
        Assert.False(patient.IsCritical);
        Assert.False(Bed.DeadTimer.isActiveAndEnabled);
        EngineLoop.Run(20f);
        // GameObject.Find gives null for missing or inactive objects, so 20 s later no active
        // cross icon may exist.
        Assert.Null(GameObject.Find("CrossIcon"));
    }

    /// <summary>The player treats the ER bed's patient, then stands in the bed-attach zone; returns the patient.</summary>
    private static PatientER TreatThenStandAtAttachZone()
    {
        // PatientOnBed is also required, so treatment does not begin while the patient is still
        // being laid down.
        RunUntil(() => Bed.CurrentPatientER != null && Bed.CurrentPatient == Bed.CurrentPatientER && Bed.PatientOnBed, 20f);
        Walk(0, -1, 4.8f);
        Walk(1, 0, 1.2f);
        EngineLoop.Run(3f);
        Assert.True(Bed.CurrentPatientER.PatientIllness.IsTreated);
        // The 0.8 s step up moves from the treatment zone into the attach zone; the patient is
        // read before the ER bed hands her on.
        Walk(0, 1, 0.8f);
        return Bed.CurrentPatientER;
    }

    [Fact]
    public void TreatedPatientIsTakenToAFreeWardBedAndTheERBedComesBack()
    {
        LoadGame();
        PatientER patient = TreatThenStandAtAttachZone();
        Bed ward = null;
        // Every Bed except the ER bed is searched for the one now holding this patient.
        RunUntil(() => (ward = UnityEngine.Object.FindObjectsOfType<Bed>().FirstOrDefault(b => b.CurrentPatient == patient && b != Bed)) != null, 15f);
        Assert.True(ward.IsWaiting, "she waits for her ward treatment");
        Assert.Equal(ward.PatientStart.position, patient.transform.position);
        // The ER bed has to return active, empty and usable before the next patient arrives.
        RunUntil(() => Bed.gameObject.activeSelf && !Bed.PatientOnBed && Bed.canUseBed, 10f);
        RunUntil(() => Bed.CurrentPatient != patient && Bed.PatientOnBed, 40f);
        // The ER bed's gauge starts over: the next patient takes a whole treatment.
        Walk(0, -1, 0.8f);
        EngineLoop.Run(1f);
        // One second in the zone is not enough for the new patient, but within 3 more seconds she
        // is treated.
        Assert.False(Bed.CurrentPatient.PatientIllness.IsTreated);
        RunUntil(() => Bed.CurrentPatient.PatientIllness.IsTreated, 3f);

        // The player treats her on the ward bed: she pays into its stack and leaves; the bed is free.
        int money = Money;
        Walk(0, 1, 2.8f);
        // The bound is the treatment time plus 2 s of slack for the walk in.
        RunUntil(() => ward.CurrentPatient == null, GameScene.TreatmentTime + 2f);
        Walk(0, 1, 1f);
        RunUntil(() => Money > money, 3f);
        Assert.True(PatientManager.Instance.CheckFreeBed(ward));
    }

    [Fact]
    public void WithNoFreeWardBedTheERNurseWaitsUntilOneIsFree()
    {
        LoadGame();
        var taken = new List<Bed>();
        while (PatientManager.Instance.BedCheck()) taken.Add(PatientManager.Instance.GetFreeBed());
        PatientER patient = TreatThenStandAtAttachZone();
        EngineLoop.Run(4f);
        // After 4 s the ER nurse must be standing exactly at her post.
        Assert.Equal(GameScene.ERNursePostAt, UnityEngine.Object.FindObjectOfType<NurseERControl>().transform.position);
        // Returning one bed lets the waiting nurse hand the patient to exactly that bed.
        PatientManager.Instance.AddFreeBed(taken[1]);
        RunUntil(() => taken[1].CurrentPatient == patient, 25f);
    }
}
