// Stand-in for Obvious.Soap's ScriptableEvent<T> and ScriptableEventTransform: an event asset; Raise calls every
// listener registered through OnRaised.
using System;
using UnityEngine;

namespace Obvious.Soap
{
    public abstract class ScriptableEvent<T> : ScriptableObject
    {
        public event Action<T> OnRaised;

        public void Raise(T param) => OnRaised?.Invoke(param);
    }

    public class ScriptableEventTransform : ScriptableEvent<Transform>
    {
    }
}
