using System.Collections;

namespace Lanlezo.Core
{
    /// <summary>
    /// The app's business process, run once by the loader before the game starts.
    /// </summary>
    public static class AppDataManager
    {
        public static bool IsBusinessProcessCompleted { get; private set; }

        /// <summary>
        /// The A/B test group this user is in, sent with purchase analytics; empty until one is given.
        /// </summary>
        public static string AB_Test_Group { get; set; } = "";

        public static IEnumerator BusinessProcess()
        {
            yield return null;
            IsBusinessProcessCompleted = true;
        }
    }
}
