using UnityEngine;

namespace CandyCoded.HapticFeedback {
    /// <summary>
    /// Asks the device for a haptic through the activity's view, with Android's HapticFeedbackConstants.
    /// </summary>
    public static class HapticHandler {

        private const int LONG_PRESS = 0;
        private const int VIRTUAL_KEY = 1;
        private const int KEYBOARD_TAP = 3;

        public static void HapticPeekLight() {
            PerformHapticFeedback (KEYBOARD_TAP);
        }

        public static void HapticPeekMedium() {
            PerformHapticFeedback (VIRTUAL_KEY);
        }

        public static void HapticPeekHeavy() {
            PerformHapticFeedback (LONG_PRESS);
        }

        private static void PerformHapticFeedback(int feedbackConstant) {
            using (var unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            using (var activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
            using (var window = activity.Call<AndroidJavaObject> ("getWindow"))
            using (var view = window.Call<AndroidJavaObject> ("getDecorView")) {
                view.Call<bool> ("performHapticFeedback", feedbackConstant);
            }
        }
    }
}
