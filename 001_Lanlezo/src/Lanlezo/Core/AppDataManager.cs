using System.Collections;

namespace Lanlezo.Core
{
    /// <summary>
    /// The app's business process, run once by the loader before the game starts.
    /// </summary>
    public static class AppDataManager
    {
        public static bool IsBusinessProcessCompleted { get; private set; }

        public static IEnumerator BusinessProcess()
        {
            yield return null;
            IsBusinessProcessCompleted = true;
        }
    }
}
