// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent/UnityEvent<T0>, with the listeners added
// at run time and the persistent calls a scene wires in the Inspector (kept by RemoveAllListeners and by Instantiate).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>One Inspector-wired call: a public method of a target object by name, with its fixed arguments, or
    /// none to take the event's own.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
        [SerializeField] internal object[] m_Arguments;

        internal void Invoke(object[] eventArgs)
        {
            if (!m_Target) return;
            object[] args = m_Arguments.Length > 0 ? m_Arguments : eventArgs;
            MethodInfo method = Find(args.Length) ?? Find(0) ?? throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
            method.Invoke(m_Target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        private MethodInfo Find(int count) => m_Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == m_MethodName && m.GetParameters().Length == count);
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        private readonly List<Delegate> _calls = new List<Delegate>();

        /// <summary>Stand-in API, not Unity's (the Inspector does it in Unity): wires a persistent call to target's
        /// public method by name, with fixed arguments or none to pass the event's own.</summary>
        public void AddPersistentListener(Object target, string methodName, params object[] arguments)
            => m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_Arguments = arguments ?? new object[] { null } });

        /// <summary>Removes the listeners added at run time; the persistent calls stay.</summary>
        public void RemoveAllListeners() => _calls.Clear();

        protected void AddCall(Delegate call) => _calls.Add(call);

        protected void RemoveCall(Delegate call) => _calls.RemoveAll(c => c.Equals(call));

        /// <summary>The persistent calls run first, then the listeners present when Invoke began.</summary>
        protected IEnumerable<T> Calls<T>(object[] args) where T : Delegate
        {
            var listeners = _calls.ToList();
            foreach (PersistentCall call in m_PersistentCalls.ToList()) call.Invoke(args);
            return listeners.Cast<T>();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);

        public void RemoveListener(UnityAction call) => RemoveCall(call);

        public void Invoke()
        {
            foreach (UnityAction call in Calls<UnityAction>(Array.Empty<object>())) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls<UnityAction<T0>>(new object[] { arg0 })) call(arg0);
        }
    }
}
