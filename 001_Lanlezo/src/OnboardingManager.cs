using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The onboarding's steps in order. The current step is the first one not completed, or the
/// last step once all are.
/// </summary>
public class OnboardingManager : Singleton<OnboardingManager>
{
    [SerializeField] private List<OnboardingStep> _steps = new List<OnboardingStep>();

    public List<OnboardingStep> Steps => _steps;
    public int CurrentStepID => (_steps.Find(step => !step.isCompleted) ?? _steps[_steps.Count - 1]).id;
}
