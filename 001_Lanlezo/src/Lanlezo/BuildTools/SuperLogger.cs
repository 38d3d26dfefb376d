/*
 * Passes each log message straight to Unity's Debug.Log, adding nothing.
 */
using UnityEngine;

namespace Lanlezo.BuildTools
{
    public static class SuperLogger
    {
        public static void Log(string message) => Debug.Log(message);
    }
}
