/*
 * Splits analytics into one handler interface per event family, and each one extends
 * IEventHandler. The families cover the ad lifecycle, custom events with typed parameter lists,
 * design events with up to three category levels, tutorial and normal funnels, notifications,
 * payments, resource gains and spends, and stage progress. Callers choose the interface that
 * matches what they report, so a single backend may implement several of them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public interface IAdsEventHandler : IEventHandler
    {
        void Load(string placement);
        /// <summary>
        /// Each failure step mirrors its success step and also carries ErrorInfo.
        /// </summary>
        void FailedToLoad(string placement, ErrorInfo errorInfo);
        void Loaded(string placement);
        void Prompt(string placement);
        void Start(string placement);
        void FailedToStart(string placement, ErrorInfo errorInfo);
        void Show(string placement);
        void FailedToShow(string placement, ErrorInfo errorInfo);
        void Complete(string placement);
        void FailedToComplete(string placement, ErrorInfo errorInfo);
        /// <summary>
        /// Click and RevenuePaid are keyed by ad unit ID, while the other ad steps are keyed by
        /// placement.
        /// </summary>
        void Click(string adUnitId);
        void RevenuePaid(string adUnitId, RevenuePaidInfo info);
    }

    public interface ICustomEventHandler : IEventHandler
    {
        /// <summary>
        /// The three lists are marked [Optional], so a caller may leave any of them out. An
        /// implementation therefore has to accept a missing list for each one.
        /// </summary>
        void SendCustomEvent(
            string eventName, 
            [Optional] List<CustomEventStringParam> stringParams, 
            [Optional] List<CustomEventLongParam> longParams, 
            [Optional] List<CustomEventDoubleParam> doubleParams);
    }

    public interface IDesignEventHandler : IEventHandler
    {
        void SendEvent(string eventName);
        void SendEvent(string eventName, float eventValue);
        
        void SendEvent(string category, string eventName);
        /// <summary>
        /// Each pair adds one more category level in front of the event name. The second overload
        /// of each pair also takes a float value.
        /// </summary>
        void SendEvent(string category, string eventName, float eventValue);
        
        void SendEvent(string mainCategory, string subCategory, string eventName);
        void SendEvent(string mainCategory, string subCategory, string eventName, float eventValue);
        
        void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName);
        void SendEvent(string mainCategory, string subCategory1, string subCategory2, string eventName, float eventValue);
    }

    public interface IFunnelEventHandler : IEventHandler
    {
        void SendFunnelEvent(EFunnelCategory category, EFunnelAction action, string eventLog);
    }
    
    public interface IMobileNotificationEventHandler : IEventHandler
    {
        void Send(string action, string placement);
    }

    public interface IPaymentEventHandler : IEventHandler
    {
        /// <summary>
        /// The amount is an int.
        /// </summary>
        void Send(string productName, string currency, int amount, string itemType, string itemId, string cartType);
    }

    public interface IResourceEventHandler : IEventHandler
    {
        /// <summary>
        /// Source and Sink take the same arguments and differ only in the direction of the flow.
        /// </summary>
        void Source(string currency, int amount, string placement, string itemId);
        void Sink(string currency, int amount, string placement, string itemId);
    }

    public interface IStageEventHandler : IEventHandler
    {
        // Stage
        void StartStage(int stageId);
        /// <summary>
        /// These overloads range from a bare stage ID to world type, world ID, stage type, stage ID
        /// and state name.
        /// </summary>
        void StartStage(int worldId, int stageId);
        void StartStage(int worldId, int stageId, string stateName);
        void StartStage(string stageType, int stageId);
        void StartStage(string worldType, int worldId, string stageType, int stageId);
        void StartStage(string worldType, int worldId, string stageType, int stageId, string stateName);

        /// <summary>
        /// These are the StartStage shapes with a score added last.
        /// </summary>
        void CompleteStage(int stageId, int score);
        void CompleteStage(int worldId, int stageId, int score);
        void CompleteStage(int worldId, int stageId, string stateName, int score);
        void CompleteStage(string stageType, int stageId, int score);
        void CompleteStage(string worldType, int worldId, string stageType, int stageId, int score);
        void CompleteStage(string worldType, int worldId, string stageType, int stageId, string stateName, int score);

        /// <summary>
        /// These are the StartStage shapes again, with no score.
        /// </summary>
        void FailStage(int stageId);
        void FailStage(int worldId, int stageId);
        void FailStage(int worldId, int stageId, string stateName);
        void FailStage(string stageType, int stageId);
        void FailStage(string worldType, int worldId, string stageType, int stageId);
        void FailStage(string worldType, int worldId, string stageType, int stageId, string stateName);
    }
}
