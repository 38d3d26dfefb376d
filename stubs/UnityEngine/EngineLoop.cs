// Stand-in API, not Unity's: the frame loop the host drives (Step, Run), the messages found by name through reflection
// in Unity's order, coroutines, Invoke and deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> Pending = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Timer> Timers = new List<Timer>();
        private static readonly List<Object> ToDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> Messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static int _deferDepth;
        private static float _fixedAccumulator;

        internal static bool InStep { get; private set; }
        internal static Action EndOfFrame;
        internal static event Action PhysicsStep;
        internal static event Action Updated;
        /// <summary>Runs with the behaviours' Update, before coroutines resume (DOTween updates its tweens there).</summary>
        internal static event Action BehavioursUpdated;
        internal static event Action Cleared;

        private class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public Action Action;
            public float At, Repeat;
        }

        /// <summary>Advances one frame of dt seconds: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Step(float dt)
        {
            InStep = true;
            try
            {
                Time.Advance(dt);
                RunStarts();
                _fixedAccumulator += Time.deltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
                {
                    _fixedAccumulator -= Time.fixedDeltaTime;
                    Broadcast("FixedUpdate", true);
                    PhysicsStep?.Invoke();
                    Resume(c => c.Waiting is WaitForFixedUpdate);
                }
                Time.deltaTime = frameDelta;
                Broadcast("Update", true);
                BehavioursUpdated?.Invoke();
                RunTimers();
                Resume(c => !(c.Waiting is WaitForEndOfFrame || c.Waiting is WaitForFixedUpdate) && c.Ready());
                Updated?.Invoke();
                Broadcast("LateUpdate", true);
                Resume(c => c.Waiting is WaitForEndOfFrame);
                while (ToDestroy.Count > 0)
                {
                    Object o = ToDestroy[0];
                    ToDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
                Action end = EndOfFrame;
                EndOfFrame = null;
                end?.Invoke();
            }
            finally
            {
                InStep = false;
                Time.frameCount++;
            }
        }

        /// <summary>Runs frames of dt seconds (1/60 by default) until the given simulated seconds have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt) Step(dt);
        }

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every live behaviour.</summary>
        public static void SendApplicationMessage(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (mb && mb.awoken) Call(mb, message, args);
            if (message == "OnApplicationQuit") PlayerPrefs.Save();
        }

        /// <summary>Ends the program as a restart would: every object is gone, engine state is cleared, PlayerPrefs are read back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.All.ToList())
            {
                if (go.IsAsset) continue;
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            GameObject.All.RemoveAll(go => go.destroyed);
            Behaviours.RemoveAll(mb => mb.destroyed);
            Pending.Clear();
            Coroutines.Clear();
            Timers.Clear();
            ToDestroy.Clear();
            EndOfFrame = null;
            _deferDepth = 0;
            _fixedAccumulator = 0f;
            Time.Reset();
            PlayerPrefs.Reload();
            SceneManagement.SceneManager.Reset();
            Input.Reset();
            Physics.Reset();
            Resources.Reset();
            Cleared?.Invoke();
        }

        /// <summary>Stand-in for a prefab asset: a GameObject that lives outside every scene and gets no messages;
        /// Instantiate makes live copies of it. Build its children under it with DeferAwake.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.scene = SceneManagement.Scene.Assets;
            return go;
        }

        /// <summary>Holds Awake and OnEnable back until disposed, as a scene load or Instantiate does: all objects and
        /// references exist before the first Awake.</summary>
        public static IDisposable DeferAwake()
        {
            _deferDepth++;
            return new Deferral();
        }

        private sealed class Deferral : IDisposable
        {
            private bool _done;

            public void Dispose()
            {
                if (_done) return;
                _done = true;
                if (--_deferDepth > 0) return;
                var list = Pending.ToList();
                Pending.Clear();
                foreach (MonoBehaviour mb in list)
                    if (mb) Activate(mb);
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            Behaviours.Add(mb);
            if (_deferDepth > 0) Pending.Add(mb);
            else Activate(mb);
        }

        private static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject.IsAsset || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb && mb.isActiveAndEnabled && !mb.onEnableSent)
            {
                mb.onEnableSent = true;
                Call(mb, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.onEnableSent) return;
            mb.onEnableSent = false;
            Call(mb, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (_deferDepth > 0 || go.IsAsset) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.gameObject.activeInHierarchy) Activate(mb);
                else
                {
                    Deactivate(mb);
                    Coroutines.RemoveAll(c => c.Owner == mb && c.Stop());
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (_deferDepth > 0 || mb.gameObject.IsAsset) return;
            if (mb.isActiveAndEnabled) Activate(mb);
            else Deactivate(mb);
        }

        private static void RunStarts()
        {
            // Each step runs at most 100 rounds of Start calls. Behaviours that are still
            // unstarted after that wait for the next step.
            for (int guard = 0; guard < 100; guard++)
            {
                var list = Behaviours.Where(mb => !mb.started && mb.awoken && mb.isActiveAndEnabled).ToList();
                if (list.Count == 0) return;
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.started || !mb || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        private static void Broadcast(string message, bool startedOnly)
        {
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (mb && mb.isActiveAndEnabled && (!startedOnly || mb.started))
                    Call(mb, message);
        }

        internal static MethodInfo FindMessage(Type type, string name, int args)
        {
            if (Messages.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod);
                if (found != null) break;
            }
            return Messages[(type, name, args)] = found;
        }

        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, args.Length);
            if (m == null && args.Length == 1) m = FindMessage(mb.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
            => value == null ? Call(mb, name) : Call(mb, name, value);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            Coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null && Coroutines.Remove(co)) co.Stop();
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
            => Coroutines.RemoveAll(c => c.Owner == owner && c.Root == routine && c.Stop());

        internal static void StopCoroutine(MonoBehaviour owner, string method)
            => Coroutines.RemoveAll(c => c.Owner == owner && c.Root.GetType().Name.Contains("<" + method + ">") && c.Stop());

        internal static void StopAllCoroutines(MonoBehaviour owner) => Coroutines.RemoveAll(c => c.Owner == owner && c.Stop());

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in Coroutines.ToList())
            {
                if (co.Done || !Coroutines.Contains(co)) continue;
                if (!co.Owner || !co.Owner.gameObject.activeInHierarchy)
                {
                    Coroutines.Remove(co);
                    co.Stop();
                    continue;
                }
                if (co.YieldFrame == Time.frameCount && !(co.Waiting is WaitForEndOfFrame || co.Waiting is WaitForFixedUpdate)) continue;
                if (ready(co)) co.Advance();
            }
            Coroutines.RemoveAll(c => c.Done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
            => Timers.Add(new Timer { Owner = owner, Method = method, At = Time.time + time, Repeat = repeat });

        internal static void After(float time, Action action) => Timers.Add(new Timer { Action = action, At = Time.time + time, Repeat = -1f });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => Timers.RemoveAll(t => t.Owner == owner && (method == null || t.Method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) => Timers.Any(t => t.Owner == owner && t.Method == method);

        private static void RunTimers()
        {
            foreach (Timer t in Timers.ToList().OrderBy(t => t.At))
            {
                if (t.At > Time.time + 1e-5f || !Timers.Contains(t)) continue;
                if (t.Owner is object && !t.Owner)
                {
                    Timers.Remove(t);
                    continue;
                }
                if (t.Repeat > 0f) t.At += t.Repeat;
                else Timers.Remove(t);
                if (t.Action != null) t.Action();
                else if (t.Owner.isActiveAndEnabled || t.Repeat <= 0f) Call(t.Owner, t.Method);
            }
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!ToDestroy.Contains(obj)) ToDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Destroyed(mb);
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    GameObject.All.Remove(t.gameObject);
                }
                go.transform.parent?.Children.Remove(go.transform);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Destroyed(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void Destroyed(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.gameObject.IsAsset)
            {
                Deactivate(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            mb.destroyed = true;
            Behaviours.Remove(mb);
            Coroutines.RemoveAll(c => ReferenceEquals(c.Owner, mb) && c.Stop());
            Timers.RemoveAll(t => ReferenceEquals(t.Owner, mb));
        }
    }
}
