using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// Where the app's error reports go; as a warning, so that the report doesn't come back to the error sender.
    /// </summary>
    public static class Facade
    {
        public static void Error(string message)
        {
            Debug.LogWarning(message);
        }
    }
}
