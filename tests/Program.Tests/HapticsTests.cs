/*
 * Checks that the boot scene's haptic controller stays the only one across scene loads and that
 * each strength call records its value. One test sends light, medium and heavy feedback; the other
 * checks that a repeat inside the given delay is dropped.
 */
using CandyCoded.HapticFeedback;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HapticsTests : EngineTest
{
    /// <summary>
    /// The values AndroidDevice.HapticFeedback records for each strength.
    /// </summary>
    private const int LIGHT = 3, MEDIUM = 1, HEAVY = 0;

    [Fact]
    public void ControllerSurvivesLoadsAndFeedbackVibratesByStrength()
    {
        SceneManager.LoadScene(0);
        HapticFeedbackController api = HapticFeedbackController.Api;
        Assert.True(api);
        SceneManager.LoadScene("Game"); // the game scene's own controller gives way to the boot's
        EngineLoop.Step(0.1f);
        Assert.Same(api, HapticFeedbackController.Api);
        Assert.True(api);
        Assert.Single(Object.FindObjectsOfType<HapticFeedbackController>());

        HapticFeedback.LightFeedback();
        HapticFeedback.MediumFeedback();
        HapticFeedback.HeavyFeedback();
        Assert.Equal(new[] { LIGHT, MEDIUM, HEAVY }, AndroidDevice.HapticFeedback);
    }

    [Fact]
    public void CheckedRepeatWithinDelayIsSkipped()
    {
        SceneManager.LoadScene(0);
        // With the check on and a 1 s delay, the call at 0.5 s is skipped and the one at 1.1 s
        // goes through.
        HapticFeedbackController.Api.MediumFeedback(true, 1f);
        EngineLoop.Run(0.5f);
        HapticFeedbackController.Api.MediumFeedback(true, 1f);
        Assert.Single(AndroidDevice.HapticFeedback);
        EngineLoop.Run(0.6f);
        HapticFeedbackController.Api.MediumFeedback(true, 1f);
        Assert.Equal(new[] { MEDIUM, MEDIUM }, AndroidDevice.HapticFeedback);
    }
}
