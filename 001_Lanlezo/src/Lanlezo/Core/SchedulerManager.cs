using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// The object App creates with the statics to run scheduled work on.
    /// </summary>
    public class SchedulerManager : MonoBehaviour
    {
        public static SchedulerManager Manager;
    }
}
