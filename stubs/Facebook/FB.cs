// Stand-in for the Facebook SDK's FB class (Facebook.Unity): Init completes at once; each app activation is kept and logged.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Stand-in API: how many times the app was activated.</summary>
        public static int Activations { get; set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Activations++;
            Debug.Log("[Facebook] ActivateApp");
        }
    }
}
