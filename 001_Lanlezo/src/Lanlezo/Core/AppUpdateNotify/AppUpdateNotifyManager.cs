/*
 * Shows one update-available popup at a time and reports how it was dismissed. ShowPopup checks
 * the visibility flag and creates the view once. It then hands the view a callback that clears the
 * flag, counts "Not now" answers and forwards the result. Hide closes the view directly and clears
 * the flag itself.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Lanlezo.Core.AppUpdateNotify
{
    public static class AppUpdateNotifyManager
    {
        private const string VIEW_PREFAB_PATH = "AppUpdateNotify/AppUpdateNotifyPopupView";

        private static AppUpdateNotifyPopupView _view;

        private static bool _isVisiblePopup;

        public static bool IsVisiblePopup { get
        {
            return _isVisiblePopup;
        } private set
        {
            _isVisiblePopup = value;
        } }

        /// <summary>
        /// A second call while the popup is up gets AlreadyShowing at once, and the first caller's
        /// callback stays in place.
        /// </summary>
        public static void ShowPopup(Action<AppUpdateNotifyManager.EResult> onHideCallback)
        {
            if (IsVisiblePopup)
            {
                onHideCallback?.Invoke(EResult.AlreadyShowing);
                return;
            }

            if (!CreateView())
            {
                onHideCallback?.Invoke(EResult.FailedToShow);
                return;
            }

            IsVisiblePopup = true;
            _view.Show(result =>
            {
                IsVisiblePopup = false;
                if (result == EResult.NotNow)
                    _skippedCount++;
                onHideCallback?.Invoke(result);
            });
        }

        /// <summary>
        /// How many times the player answered Not now.
        /// </summary>
        public static int SkippedCount() => _skippedCount;

        private static int _skippedCount;

        public static void Hide()
        {
            if (_view != null)
                _view.Hide();
            // The flag is cleared here because the view's Hide passes no completion callback, so
            // the lambda set up in ShowPopup does not run on this path.
            IsVisiblePopup = false;
        }

        /// <summary>
        /// The instance is created on first use and reused afterwards; if the prefab is missing
        /// from Resources, each call returns false and tries to load it again.
        /// </summary>
        private static bool CreateView()
        {
            if (_view == null)
            {
                var prefab = Resources.Load<AppUpdateNotifyPopupView>(VIEW_PREFAB_PATH);
                if (prefab != null)
                    _view = UnityEngine.Object.Instantiate(prefab);
            }
            return _view != null;
        }

        public class ANResponse
        {
        }

        public enum EResult
        {
            Update,
            NotNow,
            FailedToShow,
            AlreadyShowing,
            Close,
            Skip,
            Mandatory
        }
    }
}
