/*
 * Keeps one persistent controller and sends light, medium or heavy haptic calls to HapticHandler.
 * Each call marks its strength in a shared set and starts a coroutine that clears the mark after
 * the delay, so callers passing checkContains skip a strength still marked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CandyCoded.HapticFeedback {
    public class HapticFeedbackController : MonoBehaviour {

        public static HapticFeedbackController Api;

        private const string LIGHT = "LIGHT";
        private const string MEDIUM = "MEDIUM";
        private const string HEAVY = "HEAVY";

        private static HashSet<string> _cache = new HashSet<string>();

        /// <summary>
        /// The first instance to wake becomes Api and survives scene loads, and any later instance
        /// destroys its own game object.
        /// </summary>
        void Awake() {

            if (Api != null) {
                Destroy (gameObject);
            } else {
                Api = this;
                DontDestroyOnLoad (gameObject);
            }
        }

        public void LightFeedback(bool checkContains = false, float delay = 0) {
            if (checkContains && _cache.Contains (LIGHT)) {
                return;
            }

            // Re-adding a marked id leaves the set unchanged, but each call still starts its own
            // removal coroutine, so the first to finish clears the mark.
            _cache.Add(LIGHT);
            StartCoroutine (RemoveRoutine (LIGHT, delay));
            HapticHandler.HapticPeekLight ();
        }

        public void MediumFeedback(bool checkContains = false, float delay = 0) {
            if (checkContains && _cache.Contains (MEDIUM)) {
                return;
            }

            _cache.Add(MEDIUM);
            StartCoroutine (RemoveRoutine (MEDIUM, delay));
            HapticHandler.HapticPeekMedium ();
        }

        public void HeavyFeedback(bool checkContains = false, float delay = 0) {
            if (checkContains && _cache.Contains (HEAVY)) {
                return;
            }

            _cache.Add(HEAVY);
            StartCoroutine (RemoveRoutine (HEAVY, delay));
            HapticHandler.HapticPeekHeavy ();
        }

        private IEnumerator RemoveRoutine(string id, float delay) {
            yield return new WaitForSeconds (delay);
            _cache.Remove (id);
        }
    }
}
