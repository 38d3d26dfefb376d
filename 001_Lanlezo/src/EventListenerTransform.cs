/*
 * A Soap event listener for events that carry a Transform. Each serialized response pairs a
 * ScriptableEventTransform asset with a UnityEvent, and the generic base class reads these pairs
 * through EventResponses.
 */
using Obvious.Soap;
using UnityEngine.Events;

[UnityEngine.AddComponentMenu("Soap/EventListeners/EventListenerTransform")]

public class EventListenerTransform : EventListenerGeneric<UnityEngine.Transform>
{
    /// <summary>
    /// A concrete UnityEvent type that holds the Inspector callbacks for a raised Transform.
    /// </summary>
    [System.Serializable]
    public class GameObjectUnityEvent : UnityEvent<UnityEngine.Transform> {}

    [UnityEngine.SerializeField] private EventResponse[] _eventResponses = null;
    protected override EventResponse<UnityEngine.Transform>[] EventResponses => _eventResponses;

    [System.Serializable]
    public class EventResponse : EventResponse<UnityEngine.Transform>
    {
        [UnityEngine.SerializeField] private ScriptableEventTransform _scriptableEvent = null;
        [UnityEngine.SerializeField] private GameObjectUnityEvent _response;

        public override ScriptableEvent<UnityEngine.Transform> ScriptableEvent => _scriptableEvent;
        public override UnityEvent<UnityEngine.Transform> Response => _response;
    }
}
