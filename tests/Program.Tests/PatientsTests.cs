/*
 * Follows ordinary patients through the game scene, from spawn and check-in at the reception to
 * chairs, beds, treatment, payment and leaving, along with the nurses who treat them. Each test
 * reloads the scene, moves the player along fixed timed routes and waits on scene state that the
 * helper properties read fresh, since patients come and go. Counts and positions cover
 * PatientControl objects that are not PatientER, so the ER's patients never enter them. Money
 * checks depend on the player collecting what patients pay into bed stacks.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Patients in the game scene: arrival, check-in at the reception, chairs and beds, treatment by the player and
/// by the nurse, the extra nurse. The stick pushed right walks the player +x, pushed down +z (see GameTests).</summary>
public class PatientsTests : EngineTest
{
    private static void LoadGame()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Step(1f / 60f);
    }

    /// <summary>
    /// Searched again on each read; the PatientER filter keeps the ER's patients out.
    /// </summary>
    private static PatientControl[] Patients => UnityEngine.Object.FindObjectsOfType<PatientControl>().Where(p => !(p is PatientER)).ToArray();
    /// <summary>
    /// Includes inactive objects, so locked beds such as BedB can be found; First throws when the
    /// name is missing.
    /// </summary>
    private static T Find<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    private static Bed BedA => Find<Bed>("BedA");
    private static Bed BedB => Find<Bed>("BedB");
    private static Bed BedC => Find<Bed>("BedC");
    /// <summary>
    /// Read from the reception zone each time, so it counts check-ins up to the current frame.
    /// </summary>
    private static int CheckedIn => Find<ReceptionZone>("ReceptionZone").PatientsCheckedIn;

    /// <summary>From the start to the reception zone.</summary>
    private static void WalkToReception() => Walk(0, -1, 1.2f);

    /// <summary>From the reception zone into the first bed's zone.</summary>
    private static void WalkToBedA()
    {
        Walk(1, 0, 1.2f);
        Walk(0, -1, 0.6f);
    }

    [Fact]
    public void PatientsSpawnAtTheSpawnPointsAndTheFirstWalksStraightToTheDesk()
    {
        LoadGame();
        // Before the beds are counted free, the timer retries each second: the first patient comes then.
        RunUntil(() => Patients.Length == 1, 1.1f);
        PatientControl first = Patients.Single();
        // The first patient must appear within 0.6 of the first spawn point and reach the desk
        // within 4 s; two more follow within 12 s and wait at x -10.
        Assert.InRange(Vector3.Distance(first.transform.position, GameScene.FirstSpawnAt), 0f, 0.6f);
        RunUntil(() => Find<ReceptionDesk>("ReceptionDesk").PatientArrived, 4f);

        RunUntil(() => Patients.Length == 3, 12f);
        EngineLoop.Run(1f);
        Assert.All(Patients.Where(p => p != first), p => Assert.Equal(-10f, p.transform.position.x));
    }

    [Fact]
    public void ThePlayerAtTheReceptionChecksInTheWaitingPatientWhoWalksOn()
    {
        LoadGame();
        WalkToReception();
        Assert.Equal(0, CheckedIn);
        // Standing in the reception zone checks in one patient within 5 s, with the money clip
        // set, and she then moves more than 2 units from the desk within a second.
        RunUntil(() => CheckedIn == 1, 5f);
        Assert.Equal("moneySFXPool2", Find<AudioSource>("moneyAudioSource").clip.name);
        // The checked-in patient is the only one past x -5.
        PatientControl patient = Patients.Single(p => p.transform.position.x > -5);
        EngineLoop.Run(1f);
        Assert.True(Vector3.Distance(patient.transform.position, GameScene.DeskAt) > 2f);
    }

    [Fact]
    public void CheckedInPatientsTakeTheFreeBedsThenWaitOnChairsInTurnPayingOnceWhenTheyLeaveThem()
    {
        LoadGame();
        // The 20 s wait lets patients gather before check-in starts.
        EngineLoop.Run(20f);
        WalkToReception();
        RunUntil(() => Patients.Count(p => p.IsOnChair) == 1, 30f);
        PatientControl firstSeated = Patients.Single(p => p.IsOnChair);
        RunUntil(() => Patients.Count(p => p.IsOnChair) == 2, 20f);
        // Two patients are seated while BedA and BedB are both taken; BedC is free but must stay
        // free, as the 6 s wait shows.
        Assert.True(BedA.IsWaiting && BedB.IsWaiting);
        PatientControl[] seated = Patients.Where(p => p.IsOnChair).ToArray();
        // The last free bed is kept for a first patient: the seated ones stay.
        EngineLoop.Run(6f);
        Assert.All(seated, p => Assert.True(p.IsOnChair));
        Assert.True(PatientManager.Instance.CheckFreeBed(BedC));

        WalkToBedA();
        // With the player in BedA's zone one seated patient leaves; the first one seated goes
        // first, and Money equals her Money value both then and when she reaches BedC, so she pays
        // once.
        RunUntil(() => seated.Count(p => !p.IsOnChair) == 1, 6f);
        PatientControl leaving = seated.Single(p => !p.IsOnChair);
        Assert.Same(firstSeated, leaving);
        Assert.Equal(leaving.Money, Money);
        RunUntil(() => BedC.CurrentPatient == leaving, 12f);
        Assert.Equal(leaving.Money, Money);
        Assert.True(seated.Single(p => p != leaving).IsOnChair);
    }

    [Fact]
    public void ThePlayerInAnOccupiedBedsZoneTreatsThePatientWhoPaysIntoTheBedsStackAndLeaves()
    {
        LoadGame();
        WalkToReception();
        RunUntil(() => BedA.IsWaiting, 12f);
        PatientControl patient = BedA.CurrentPatient;
        // Walking back to the start leaves the zone: a second later BedA is still waiting, so
        // treatment needs the player there.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(1f);
        Assert.True(BedA.IsWaiting);

        Walk(1, 0, 1.2f);
        Walk(0, -1, 1.8f);
        // The bound is the treatment time plus 2 s; she is treated once the bed empties, and 1 s
        // of walking up collects her 120.
        RunUntil(() => BedA.CurrentPatient == null, GameScene.TreatmentTime + 2f);
        Assert.True(patient.PatientIllness.IsTreated);
        Walk(0, 1, 1f);
        RunUntil(() => Money == 120, 3f);
        RunUntil(() => !patient, 10f);
        // After the patient object is destroyed, BedA counts as free again.
        Assert.True(PatientManager.Instance.CheckFreeBed(BedA));
    }

    [Fact]
    public void TheOfficeSendsItsNurseToEachOccupiedBedInTurnWhoTreatsAtHerUpgradedSpeedAndGoesBackToHerPost()
    {
        LoadGame();
        // Money trace: the 240 start bonus minus the office and the nurse upgrade leaves 40; two
        // treated patients paying 120 each then bring it to 40 + 120 + 120 = 280.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Walk(-1, 0, 1.2f);
        RunUntil(() => Find<UnlockZone>("OfficeUnlockZone").IsZoneUnlocked, 20f);
        NurseAIControl nurse = RunUntilNurse();
        Walk(0, 1, 1f);
        RunUntil(() => Find<UnlockZone>("NurseUpgradeZone").IsZoneUnlocked, 20f);
        Assert.Equal(40, Money);

        Walk(1, 0, 1.2f);
        Walk(0, -1, 3.4f);
        RunUntil(() => CheckedIn == 2, 15f);
        Walk(0, 1, 1f);
        // Nurse.Bed names the bed she is sent to: BedA first, then BedB once the first bed is
        // empty.
        RunUntil(() => nurse.Bed == BedA, 6f);
        PatientControl patient = BedA.CurrentPatient;
        RunUntil(() => BedA.CurrentPatient == null, 8f);

        // Back at her post, she is sent to the other bed.
        RunUntil(() => nurse.Bed == BedB, 8f);
        Animator anim = nurse.GetComponentInChildren<Animator>();
        RunUntil(() => anim.GetBool("isTreating"), 6f);
        Assert.True(patient, "the first patient is still on her way out");
        // The first patient is destroyed here, so later checks on her read false.
        UnityEngine.Object.Destroy(patient.gameObject);
        // Her pill jumps onto the patient and comes back to her hand while she treats.
        Transform pill = nurse.transform.Find("Mesh/PillHolder/Pill");
        pill.parent.parent.SendMessage("PillJump");
        // Treating must take 2.3–2.5 s at the upgraded speed; afterwards the pill is back under
        // PillHolder.
        float treating = RunUntil(() => !anim.GetBool("isTreating"), 4f);
        Assert.InRange(treating, 2.3f, 2.5f);
        Assert.Equal("PillHolder", pill.parent?.name);
        RunUntil(() => BedB.CurrentPatient == null, 2f);
        RunUntil(() => Vector3.Distance(nurse.transform.position, GameScene.PostAt) < 0.5f, 8f);
        // Within 0.5 of her post her Bed must be null again.
        Assert.Null(nurse.Bed);
        Assert.False(patient);
        // The route passes both bed stacks to collect the two payments.
        Walk(1, 0, 1.2f);
        Walk(0, -1, 0.8f);
        Walk(1, 0, 1.2f);
        RunUntil(() => Money == 280, 3f);

        // After a restart she treats at the saved level's speed.
        Restart(1);
        EngineLoop.Step(1f / 60f);
        nurse = RunUntilNurse();
        WalkToReception();
        // nurse.Bed works as the condition and is true once she has been given a bed.
        RunUntil(() => nurse.Bed, 15f);
        anim = nurse.GetComponentInChildren<Animator>();
        RunUntil(() => anim.GetBool("isTreating"), 6f);
        Assert.InRange(RunUntil(() => !anim.GetBool("isTreating"), 4f), 2.3f, 2.5f);
    }

    private static NurseAIControl RunUntilNurse()
    {
        // Waits up to 6 s for an active object named Nurse to exist.
        RunUntil(() => GameObject.Find("Nurse"), 6f);
        return GameObject.Find("Nurse").GetComponent<NurseAIControl>();
    }

    [Fact]
    public void TheExtraNurseLiesThePatientDownWhileThePlayerIsInHerZoneAndGoesBackWhenItLeaves()
    {
        LoadGame();
        Transform nurse = Find<Transform>("ExtraNurse");
        Animator anim = nurse.GetComponent<Animator>();
        // Her start rotation is kept so the test can check that she turns back.
        Quaternion start = nurse.rotation;
        Walk(0, -1, 2.6f);
        Walk(1, 0, 0.4f);
        EngineLoop.Run(1f);
        Assert.True(anim.GetBool("Treating"));
        // In her zone she treats and faces BedA within 1°; out of it she stops and returns to the
        // start rotation within 1°.
        Assert.True(Vector3.Angle(nurse.forward, BedA.transform.position - nurse.position) < 1f);

        Walk(0, 1, 1f);
        EngineLoop.Run(1f);
        Assert.False(anim.GetBool("Treating"));
        Assert.True(Vector3.Angle(start * Vector3.forward, nurse.forward) < 1f);

        // Out of the zone and back within a second: she treats on.
        Walk(0, -1, 1f);
        Walk(0, 1, 0.5f);
        Walk(0, -1, 0.5f);
        // After leaving and returning within half a second, then waiting 1.5 s, Treating is still
        // set.
        EngineLoop.Run(1.5f);
        Assert.True(anim.GetBool("Treating"));
    }

    [Fact]
    public void WithTheSurgeryRoomBoughtAndTheRollUnderTheRateACheckedInPatientGoesToSurgeryInsteadOfAFreeBed()
    {
        SceneManager.LoadScene("Game");
        // The chance is set on the loaded asset between LoadScene and the first frame, so the
        // first roll already sees 100.
        Resources.Load<LevelPatientData>("Patients/LevelPatientData").PatientSpawnChanceForSurgery = 100;
        EngineLoop.Step(1f / 60f);
        // The start money, then the surgery room's unlock zone.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        // Route: 4.4 s down and 2.4 s left from the start money zone to the surgery unlock zone,
        // then back to the reception.
        Walk(0, -1, 4.4f);
        Walk(-1, 0, 2.4f);
        RunUntil(() => Find<UnlockZone>("SurgeryUnlockZone").IsZoneUnlocked, 20f);
        Walk(1, 0, 2.4f);
        Walk(0, 1, 2f);
        RunUntil(() => CheckedIn == 2, 20f);
        Assert.True(BedA.IsWaiting);
        // With BedA taken, the second patient must come within 1 of SurgeryAt while BedB stays
        // free.
        RunUntil(() => Patients.Any(p => Vector3.Distance(p.transform.position, GameScene.SurgeryAt) < 1f), 10f);
        Assert.True(PatientManager.Instance.CheckFreeBed(BedB));
    }
}
