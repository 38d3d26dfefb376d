/*
 * Thin pass-throughs to Unity's Debug. Log writes an info line, and Error and LogError both write
 * errors; Error accepts any object.
 */
using UnityEngine;

namespace Lanlezo.Core
{
    public static class DebugEx
    {
        public static void Log(string message) => Debug.Log(message);

        public static void Error(object message) => Debug.LogError(message);

        public static void LogError(string message) => Debug.LogError(message);
    }
}
