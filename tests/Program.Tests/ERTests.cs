using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The emergency room in the game scene: the ambulance, its nurse and the ER bed.</summary>
public class ERTests : EngineTest
{
    private static float RunUntil(Func<bool> condition, float seconds)
    {
        float start = Time.time;
        while (!condition())
        {
            Assert.True(Time.time - start < seconds, "timed out");
            EngineLoop.Step(1f / 60f);
        }
        return Time.time - start;
    }

    private static BedER Bed => UnityEngine.Object.FindObjectOfType<BedER>();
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
        RunUntil(() => (ambulance = UnityEngine.Object.FindObjectOfType<AmbulanceControl>()) != null, 5f);
        float x = ambulance.transform.position.x;
        EngineLoop.Run(0.5f);
        Assert.True(ambulance.transform.position.x > x, "the ambulance drives its path");
        RunUntil(() => !ambulance.gameObject.activeSelf, 5f);
        EngineLoop.Run(0.5f);
        Assert.True(Vector3.Distance(Nurse.position, GameScene.ERPostAt) > 1f, "the nurse sets off");
        RunUntil(() => Bed.CurrentPatientER != null && Bed.CurrentPatient == Bed.CurrentPatientER, 10f);
        Assert.Equal(GameScene.ERBedAt, Bed.CurrentPatientER.transform.position);
        Assert.False(Bed.CurrentPatientER.IsCritical);
        RunUntil(() => Vector3.Distance(Nurse.position, GameScene.ERPostAt) < 0.1f, 10f);
    }
}
