using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Util
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, and jobs reserved for the next frame. It lives on the first
    /// host object it is given (or its own object).
    /// </summary>
    public class UpdateScheduler : MonoBehaviour
    {
        public class ReservedJob
        {
            private readonly Dictionary<int, Action> _jobs = new Dictionary<int, Action>();

            /// <summary>
            /// Runs the job now, or once on the next frame when nextFrame is set.
            /// </summary>
            public void Reserve(int id, bool nextFrame, Action job)
            {
                if (nextFrame == false)
                {
                    job();
                    return;
                }
                Host(null);
                _jobs[id] = job;
            }

            internal void Run()
            {
                var jobs = new List<Action>(_jobs.Values);
                _jobs.Clear();
                jobs.ForEach(job => job());
            }
        }

        private static UpdateScheduler _host;
        private static int _lastJobID;

        public static ReservedJob reservedJob = new ReservedJob();

        /// <summary>
        /// A new id on each read.
        /// </summary>
        public static int reservedJobID => ++_lastJobID;

        public static Coroutine StartCoroutine(GameObject host, IEnumerator routine)
        {
            return Host(host).StartCoroutine(routine);
        }

        public static void CancelCoroutine(Coroutine routine)
        {
            Host(null).StopCoroutine(routine);
        }

        private static UpdateScheduler Host(GameObject host)
        {
            if (_host == null)
            {
                host = host != null ? host : new GameObject(nameof(UpdateScheduler));
                DontDestroyOnLoad(host);
                _host = host.AddComponent<UpdateScheduler>();
            }
            return _host;
        }

        private void Update()
        {
            reservedJob.Run();
        }
    }
}
