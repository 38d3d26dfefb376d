using System.Linq;
using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// The CI (logo) screen the loader plays while the app starts.
    /// </summary>
    public static class CIScreen
    {
        public static void OnOpen() => Debug.Log("CI screen open");

        public static void OnClose() => Debug.Log("CI screen closed");

        public static void SetAcive(bool active) => Debug.Log("CI screen active: " + active);

        public static bool IsAnimationComplete(Animator[] animators)
            => animators.All(a => !a.isActiveAndEnabled || a.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f);
    }
}
