/*
 * Caches one WaitForSeconds per exact duration, so coroutines that wait the same time share a
 * single instance and no new one is made each call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// One WaitForSeconds per duration, made once and reused.
    /// </summary>
    public static class YieldCache
    {
        private static readonly Dictionary<float, WaitForSeconds> _waits = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds WaitForSeconds(float seconds)
        {
            // The first call for 0.5 creates and stores an instance, and later calls for 0.5
            // return that same one. A float that differs by any amount gets its own entry.
            if (!_waits.TryGetValue(seconds, out var wait))
                _waits[seconds] = wait = new WaitForSeconds(seconds);
            return wait;
        }
    }
}
