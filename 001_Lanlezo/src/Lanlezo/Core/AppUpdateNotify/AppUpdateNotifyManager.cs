using System;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Lanlezo.Core.AppUpdateNotify
{
    [Token(Token = "0x20002F4")]
    public static class AppUpdateNotifyManager
    {
        [Token(Token = "0x4000E99")]
        private const string VIEW_PREFAB_PATH = "AppUpdateNotify/AppUpdateNotifyPopupView";

        [Token(Token = "0x4000E9A")]
        [FieldOffset(Offset = "0x0")]
        private static AppUpdateNotifyPopupView _view;

        [Token(Token = "0x4000E9B")]
        [FieldOffset(Offset = "0x8")]
        private static bool _isVisiblePopup;

        [Token(Token = "0x17000326")]
        public static bool IsVisiblePopup { [Token(Token = "0x6001439")] [Address(RVA = "0x1C557EC", Offset = "0x1C547EC", VA = "0x1C557EC")] get
        {
            return _isVisiblePopup;
        } [Token(Token = "0x600143A")] [Address(RVA = "0x1C55834", Offset = "0x1C54834", VA = "0x1C55834")] private set
        {
            _isVisiblePopup = value;
        } }

        /// <summary>
        /// The callback receives a single EResult. When the result comes from a button, it arrives
        /// only after the view has finished hiding.
        /// </summary>
        [Token(Token = "0x600143B")]
        [Address(RVA = "0x1C55884", Offset = "0x1C54884", VA = "0x1C55884")]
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

        [Token(Token = "0x600143C")]
        [Address(RVA = "0x1C55C04", Offset = "0x1C54C04", VA = "0x1C55C04")]
        public static void Hide()
        {
            if (_view != null)
                _view.Hide();
            IsVisiblePopup = false;
        }

        [Token(Token = "0x600143D")]
        [Address(RVA = "0x1C559E0", Offset = "0x1C549E0", VA = "0x1C559E0")]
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

        [Token(Token = "0x20002F5")]
        public enum EResult
        {
            [Token(Token = "0x4000E9D")]
            Update,
            [Token(Token = "0x4000E9E")]
            NotNow,
            [Token(Token = "0x4000E9F")]
            FailedToShow,
            [Token(Token = "0x4000EA0")]
            AlreadyShowing,
            Close,
            Skip,
            Mandatory
        }
    }
}
