/*
 * Writes log lines prefixed with a bracketed tag through Unity's Debug, at info, warning or error
 * level.
 */
using System;
using UnityEngine;

namespace Lanlezo.Util
{
    /// <summary>
    /// Tagged log lines: "[tag] message".
    /// </summary>
    public static class ObvLog
    {
        public static void Log(string tag, string message)
        {
            Debug.Log($"[{tag}] {message}");
        }

        public static void LogWarning(string tag, string message)
        {
            Debug.LogWarning($"[{tag}] {message}");
        }

        public static void LogException(string tag, Exception exception)
        {
            // An exception goes out at error level as its full ToString text, so its type, message
            // and stack trace all show.
            Debug.LogError($"[{tag}] {exception}");
        }
    }
}
