/*
 * Static shortcuts that forward each feedback strength to the shared HapticFeedbackController
 * instance, using its default arguments.
 */
using UnityEngine;

namespace CandyCoded.HapticFeedback {
    public static class HapticFeedback {

        public static void LightFeedback() {
            HapticFeedbackController.Api.LightFeedback ();
        }

        public static void MediumFeedback() {
            HapticFeedbackController.Api.MediumFeedback ();
        }

        public static void HeavyFeedback() {
            HapticFeedbackController.Api.HeavyFeedback ();
        }
    }
}
