/*
 * Turns game moments into analytics events, sent to Firebase Analytics and through
 * AmplitudeEventSender, and reads tuning values from remote config. Awake records which onboarding
 * step the player is on. The funnel methods use that number to build step-specific event names and
 * a progress figure. The tutorial methods guard one-shot milestones with flags on
 * TutorialFirstTimes, mark the milestone on the Amplitude sender, then chain into
 * TutorialCustomEvent and SendFunnelStart. The remaining methods pass their values on to the
 * sender.
 */
using System;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using Lanlezo.LaunchOps.Util;

/// <summary>
/// Runs this Awake ahead of scripts at the default order 0, so the step number is set before they
/// send events; OnboardingManager.Instance must already be usable at that point.
/// </summary>
[DefaultExecutionOrder(-51)]
public class StatController : Singleton<StatController>
{
    /// <summary>
    /// Set only in Awake; every event below reuses it for the rest of the session.
    /// </summary>
    private int _currentStepID;
    private int _totalUpgradeCost;
    protected override void Awake()
    {
        base.Awake();
        
        // If all of the first five steps are completed, this value stays, and SendFunnelStart then
        // also logs the free-play event, since 8 passes its >= 8 test.
        _currentStepID = 8;
        // Only the first five steps are checked, so Steps needs at least five entries; the first
        // incomplete one wins.
        for (int i = 0; i < 5; i++)
        {
            OnboardingStep step = OnboardingManager.Instance.Steps[i];
            if (!step.isCompleted)
            {
                _currentStepID = step.id;
                break;
            }
                
        }
    }

    #region Progression Events

    public void SendFunnelOpen()
    {
        FirebaseAnalytics.LogEvent("tutorial_funnel",
            new Parameter("Name", "open"));
    }

    public void SendFunnelStart(string stepName)
    {
        var eventSender = AmplitudeEventSender.GetInstance()
            .SendFunnelStart(stepName);
        // CurrentStepID is one-based here: an ID of 3 names Steps[2], and an ID of 0 would index
        // -1.
        eventSender.SetFromCache(OnboardingManager.Instance.Steps[OnboardingManager.Instance.CurrentStepID - 1].name)
            .SetTotalTutorialCompletion();

        FirebaseAnalytics.LogEvent("tutorial_funnel",
            new Parameter("Name", "start_step"),
            new Parameter("StepId", _currentStepID),
            new Parameter("StepName", stepName));

        const float maxProcess = 10f;

        // Progress is counted out of 10: step 5 gives 4 / 10 = 0.4, and the default 8 gives 0.7.
        float progress = (float)(_currentStepID - 1) / maxProcess;

        // The event name carries the step, e.g. level_start_0_5 for step 5.
        FirebaseAnalytics.LogEvent("level_start_0_" + _currentStepID,
            new Parameter("StageId", "0_" + _currentStepID),
            new Parameter("Type", "onboarding"),
            new Parameter("ProgressIndicator", progress));

        // Steps of 8 and above also log a free-play start, with progress raised by 0.1 (0.8 for
        // step 8).
        if (_currentStepID >= 8)
        {
            Debug.Log("free play");
            FirebaseAnalytics.LogEvent("level_start_free_play",
                new Parameter("Type", "onboarding"),
                new Parameter("ProgressIndicator", progress + 0.1f));
        }
    }

    public void SendStageStart(int stepId)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        // Stores the step on the sender for its later events; only step 2 adds a Firebase event.
        eventSender.stepId = stepId;

        switch (stepId)
        {
            case 2:
                FirebaseAnalytics.LogEvent("tutorial_funnel",
                    new Parameter("Name", "game_tutorial_start"));
                break;
            default:
                break;
        }
    }

    #endregion

    #region Monetization Events

    public void UpgradeCustomEvent(string upgradeType, int upgradeRank, int upgradeCost)
    {
        _totalUpgradeCost += upgradeCost;

        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.SendUpgradeEvent(upgradeType);

        FirebaseAnalytics.LogEvent("in_game_purchase",
            new Parameter("Name", upgradeType),
            new Parameter("Rank", upgradeRank),
            new Parameter("Cost", upgradeCost));
    }

    #endregion

    #region Tutorial Events

    public void TutorialCustomEvent(int stepID, string stepName, int stage)
    {
        // Progress here is counted out of 8: stepID 5 gives 0.5. SendFunnelStart then logs its own
        // level_start event from _currentStepID, so one call can log two such events.
        FirebaseAnalytics.LogEvent("level_start_0_" + stepID,
            new Parameter("StageId", "0_" + stepID),
            new Parameter("Type", "onboarding"),
            new Parameter("ProgressIndicator", (float)(stepID - 1) / 8f));

        SendFunnelStart(stepName);
    }

    public void TutorialReceptionDesk()
    {
        if (TutorialFirstTimes.Instance.checkInTime)
        {
            return;
        }

        // The flag is set before any event is sent, so any later call returns at once.
        TutorialFirstTimes.Instance.checkInTime = true;
        // Steps index 4 pairs with step number 5 below, matching the one-based numbering used
        // elsewhere.
        var eventSender = AmplitudeEventSender.GetInstance()
            .SetFromCache(OnboardingManager.Instance.Steps[4].name);
        eventSender.SetTutorialCompleted();
        TutorialCustomEvent(5, OnboardingManager.Instance.Steps[4].name, 2);
    }

    public void TutorialFirstBed()
    {
        if (TutorialFirstTimes.Instance.treatedFirstTime)
        {
            return;
        }

        // The same one-shot pattern as TutorialReceptionDesk, here for Steps[5] and step 6.
        TutorialFirstTimes.Instance.treatedFirstTime = true;
        var eventSender = AmplitudeEventSender.GetInstance()
            .SetFromCache(OnboardingManager.Instance.Steps[5].name);
        eventSender.SetFirstTreated();
        TutorialCustomEvent(6, OnboardingManager.Instance.Steps[5].name, 2);
    }

    #endregion

    #region Patient Events

    public void PatientTreatedCustomEvent(string patientType)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.PatientTreared();
    }

    #endregion


    #region Ads Events

    public void AdCustomEvent(float type, float location)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.SendAdEvent();

    }

    public void AdShownRVCustomEvent(string placement, string completionStatus)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.SendAdDisplayedEvent(placement, completionStatus);

    }

    #endregion

    #region Economy Events

    public void SpendCustomEvent(int currentType, int spentAmount, string transactionSystem)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.SendSpendEvent(currentType, spentAmount, transactionSystem);
    }

    public void EarnCustomEvent(int currentType, int earnAmount, string transactionSystem)
    {
        var eventSender = AmplitudeEventSender.GetInstance();
        eventSender.SendEarnEvent(currentType, earnAmount, transactionSystem);

    }

    #endregion

    #region RemoteConfig

    public int GetPlayerSpeedRemoteConfig()
    {
        return Lanlezo.Statics.RemoteConfig.SPEED_PL.RemoteConfigToInt();
    }
    
    public int GetNurseSpeedRemoteConfig()
    {
        return Lanlezo.Statics.RemoteConfig.SPEED_ST.RemoteConfigToInt();
    }


    public int GetRvSpeedIntervalRemoteConfig()
    {
        return Lanlezo.Statics.RemoteConfig.RV_SPEED_INTERVAL.RemoteConfigToInt();
    }
    public int GetRvMoneyIntervalRemoteConfig()
    {
        return Lanlezo.Statics.RemoteConfig.RV_MONEY_INTERVAL.RemoteConfigToInt();
    }
    
    public bool GetUpgradeEnabledRemoteConfig()
    {
        // Any non-zero remote value turns upgrades on; 0 turns them off.
        return Lanlezo.Statics.RemoteConfig.UPGRADE_ENABLED.RemoteConfigToInt() != 0;
    }

    #endregion
}
