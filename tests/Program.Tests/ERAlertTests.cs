/*
 * Two game-scene tests step the engine and tap buttons as a person would. One follows the
 * critical-patient warning from hidden to yellow to red and back. The other buys the ER upgrade
 * and checks the ambulance nurse's speed before and after a restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The ER's critical-patient warning and the ER upgrade, in the game scene.</summary>
public class ERAlertTests : EngineTest
{
    private static void LoadGame()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Step(1f / 60f);
    }

    [Fact]
    public void WarningTurnsYellowThenRedForACriticalPatientAndGoesWhenSheDies()
    {
        LoadGame();
        BedER bed = Object.FindObjectOfType<BedER>();
        // The true argument also finds the warning while its object is inactive, as it is before a
        // patient turns critical.
        CritPatientWarning warning = Object.FindObjectOfType<CritPatientWarning>(true);
        GameObject button = warning.transform.parent.gameObject;
        while (!bed.PatientOnBed || bed.CurrentPatientER == null) EngineLoop.Step(1f / 60f);
        // Thirty seconds on the bed is too early for the button; by 45 seconds it shows, still
        // yellow.
        EngineLoop.Run(30f);
        Assert.False(button.activeSelf);
        EngineLoop.Run(15f);
        Assert.True(button.activeSelf);
        Assert.Equal(Color.yellow, warning.WarningText.color);
        // Tapped in yellow, the button already moves the camera to her.
        Click("CritPatientButton");
        EngineLoop.Step(1f / 60f);
        // The last argument is decimal places, so the camera only has to match her x after
        // rounding to one decimal place.
        Assert.Equal(bed.CurrentPatientER.transform.position.x, Camera.main.transform.position.x, 1);
        Click("SideButtons/MedShelfButton");
        EngineLoop.Run(20f);
        Assert.True(bed.CurrentPatientER.IsCritical);
        Assert.Equal(Color.red, warning.WarningText.color);
        Assert.InRange(warning.TimeLeft, 10f, 20f);
        // The red warning's countdown matches the bed's death timer to one decimal place.
        Assert.Equal(bed.DeadTimer.TimeLeft, warning.TimeLeft, 1);
        // The side buttons move the camera to her, to the med shelves, then on the navi tour (to the next unlock).
        foreach (var (path, target) in new[] { ("CritPatientButton", bed.CurrentPatientER.transform.position), ("SideButtons/MedShelfButton", GameScene.ShelfAt),
                     ("SideButtons/NaviButton", GameScene.UnlockBAt) })
        {
            GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().Click();
            EngineLoop.Step(1f / 60f);
            Assert.Equal(target.x, Camera.main.transform.position.x, 1);
        }
        EngineLoop.Run(20f);
        Assert.False(bed.CurrentPatientER.IsCritical);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void TheERUpgradeBoughtAtItsZoneSpeedsUpTheAmbulanceNurseAcrossARestart()
    {
        LoadGame();
        var agent = Object.FindObjectOfType<NurseAmbulanceControl>().GetComponent<UnityEngine.AI.NavMeshAgent>();
        float speed = agent.speed;
        // The start money, then the ER upgrade's unlock zone.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Walk(0, -1, 6.8f);
        Walk(1, 0, 3.6f);
        RunUntil(() => GameObject.Find("ERUpgrade"), 20f);
        Assert.Equal(speed + 0.25f, agent.speed);

        // Restart keeps this test's persistent data folder, so the faster speed must come back
        // from what was saved. The 1 is the index of the scene loaded.
        Restart(1);
        EngineLoop.Step(1f / 60f);
        agent = Object.FindObjectOfType<NurseAmbulanceControl>().GetComponent<UnityEngine.AI.NavMeshAgent>();
        Assert.Equal(speed + 0.25f, agent.speed);
    }
}
