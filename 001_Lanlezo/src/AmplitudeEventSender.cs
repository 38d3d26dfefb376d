using System.Linq;
using Lanlezo.Core.AnalyticsV2;
using Lanlezo.LaunchOps.Analytics;

/// <summary>
/// The game's own events, handed on to the analytics layer: an onboarding step's start as a
/// tutorial funnel start, earning and spending as resource events, the rest as custom events that
/// carry the stage step last started. The Set calls keep user properties, which the layer adds to
/// every custom event after them. Before AnalyticsSender.Init nothing is sent or kept.
/// </summary>
public class AmplitudeEventSender
{
    private static AmplitudeEventSender _instance;

    public int stepId;

    public static AmplitudeEventSender GetInstance()
    {
        return _instance ??= new AmplitudeEventSender();
    }

    public AmplitudeEventSender SendFunnelStart(string stepName)
    {
        AnalyticsHelper.SendFunnel_Start(stepName);
        return this;
    }

    /// <summary>
    /// Keeps the onboarding step the next events come from.
    /// </summary>
    public AmplitudeEventSender SetFromCache(string stepName)
    {
        if (AnalyticsSender.IsInited)
        {
            AnalyticsSender.AddUserProperty("onboarding_step", stepName);
        }
        return this;
    }

    /// <summary>
    /// The share of the onboarding's steps completed, from 0 to 1.
    /// </summary>
    public void SetTotalTutorialCompletion()
    {
        var steps = OnboardingManager.Instance.Steps;
        SetProperty("total_tutorial_completion", steps.Count(step => step.isCompleted) / (double)steps.Count);
    }

    public void SetTutorialCompleted() => SetProperty("tutorial_completed", 1);

    public void SetFirstTreated() => SetProperty("first_treated", 1);

    public void PatientTreared() => Send("patient_treated");

    public void SendUpgradeEvent(string upgradeType) => Send("upgrade", ("upgrade_type", upgradeType));

    public void SendAdEvent() => Send("ad");

    public void SendAdDisplayedEvent(string placement, string completionStatus) => Send("ad_displayed", ("placement", placement), ("completion_status", completionStatus));

    public void SendSpendEvent(int currencyType, int amount, string transactionSystem) => AnalyticsSender.ResourceEvent?.Sink(currencyType.ToString(), amount, transactionSystem, null);

    public void SendEarnEvent(int currencyType, int amount, string transactionSystem) => AnalyticsSender.ResourceEvent?.Source(currencyType.ToString(), amount, transactionSystem, null);

    private void SetProperty(string key, double value)
    {
        if (AnalyticsSender.IsInited)
        {
            AnalyticsSender.AddUserProperty(key, value);
        }
    }

    private void Send(string eventName, params (string name, string value)[] values)
    {
        var strings = new CustomEventParamGroup<CustomEventStringParam, string>();
        foreach (var (name, value) in values)
        {
            strings.Add(name, value);
        }
        var step = new CustomEventParamGroup<CustomEventLongParam, long>();
        step.Add("step_id", stepId);
        AnalyticsSender.CustomEvent?.Send(eventName, strings.ToList(), step.ToList());
    }
}
