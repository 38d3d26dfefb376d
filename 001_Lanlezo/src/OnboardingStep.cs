using System;

/// <summary>
/// One onboarding step as the inspector sets it: its id (step n sits at index n - 1 of the
/// manager's Steps), its name, and whether the player has completed it.
/// </summary>
[Serializable]
public class OnboardingStep
{
    public int id;
    public string name;
    public bool isCompleted;
}
