// Stand-in for Obvious.Soap's generic event listener: while enabled, each response's UnityEvent hears its event.
using UnityEngine;
using UnityEngine.Events;

namespace Obvious.Soap
{
    public abstract class EventResponse<T>
    {
        public abstract ScriptableEvent<T> ScriptableEvent { get; }
        public abstract UnityEvent<T> Response { get; }
    }

    public abstract class EventListenerGeneric<T> : MonoBehaviour
    {
        protected abstract EventResponse<T>[] EventResponses { get; }

        private void OnEnable()
        {
            foreach (EventResponse<T> r in EventResponses) r.ScriptableEvent.OnRaised += r.Response.Invoke;
        }

        private void OnDisable()
        {
            foreach (EventResponse<T> r in EventResponses) r.ScriptableEvent.OnRaised -= r.Response.Invoke;
        }
    }
}
