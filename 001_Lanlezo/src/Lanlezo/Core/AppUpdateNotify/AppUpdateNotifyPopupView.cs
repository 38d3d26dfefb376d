/*
 * Popup view whose Show stores the result callback, fills the texts for the current language and
 * activates the object. A tap on Update or Not now locks the buttons and asks UIHandler to hide
 * the view, passing the matching result to the stored callback from the hide callback. Hide called
 * from outside also locks the buttons but passes no callback, so no result is reported. Localized
 * strings come from a static table keyed by SystemLanguage.
 */
using System;
using System.Collections.Generic;
using Lanlezo.UIv2;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.Core.AppUpdateNotify
{
    public class AppUpdateNotifyPopupView : AppUpdateNotifyPopupView_Base
    {
        public void Show(Action<AppUpdateNotifyManager.EResult> onHideCallback)
        {
            this._onHideCallback = onHideCallback;
            // Unlocks the buttons that an earlier hide left locked, since the manager reuses the
            // same instance.
            this._lockedButtons = false;
            this.RefreshView();
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this._lockedButtons = true;
            UIHandler.Instance.Hide(this, null);
        }

        public override void OnButtonEvent(Button button) 
        {
            // While locked, taps are ignored, so only the first tap after Show produces a result.
            if (this._lockedButtons)
                return;

            if (button == this.BTN_Update)
            {
                this._Hide(AppUpdateNotifyManager.EResult.Update);
            }
            else
            {
                // Any other button routed here is ignored.
                if (button != this.BTN_NotNow)
                    return;
                this._Hide(AppUpdateNotifyManager.EResult.NotNow);
            }
        }

        private bool RefreshView()
        {
            // Only English has an entry, so for any other App.Language the texts keep whatever the
            // prefab holds and false is returned.
            if (!_textSet.TryGetValue(App.Language, out var text))
                return false;
            this.TXT_Title.text = text.Title;
            this.TXT_Message.text = text.Message;
            this.TXT_UpdateCaption.text = text.Update;
            this.TXT_NotNowCaption.text = text.NotNow;
            return true;
        }

        private void _Hide(AppUpdateNotifyManager.EResult result)
        {
            // Locking before the hide request keeps a second tap from reporting another result
            // while the view is being hidden.
            this._lockedButtons = true;
            UIHandler.Instance.Hide(this, delegate(UIBase view_)
            {
                this._onHideCallback?.Invoke(result);
            });

        }

        public AppUpdateNotifyPopupView() { }

        static AppUpdateNotifyPopupView()
        {
            // Each entry supplies the title, the message and the two button captions in the
            // constructor's order.
            _textSet = new Dictionary<SystemLanguage, AppUpdateNotifyPopupView.LocalizeText>
            {
                { SystemLanguage.English, new LocalizeText("Update available", "A new version of the game is out. Update now to play with the latest changes.", "Update", "Not now") }
            };
        }

        /// <summary>
        /// Values are set only through the constructor, since the property setters are private.
        /// </summary>
        private class LocalizeText
        {
            public LocalizeText(string title, string message, string update, string notNow)
            {
                Title = title;
                Message = message;
                Update = update;
                NotNow = notNow;
            }

            public string Title { get
            {
                return _title;
            } private set
            {
                _title = value;
            } }

            public string Message { get
            {
                return _message;
            } private set
            {
                _message = value;
            } }

            public string Update { get
            {
                return _update;
            } private set
            {
                _update = value;
            } }

            public string NotNow { get
            {
                return _notNow;
            } private set
            {
                _notNow = value;
            } }

            private string _title;

            private string _message;

            private string _update;

            private string _notNow;
        }

        private static readonly Dictionary<SystemLanguage, AppUpdateNotifyPopupView.LocalizeText> _textSet;

        /// <summary>
        /// Replaced on every Show and invoked only from _Hide.
        /// </summary>
        private Action<AppUpdateNotifyManager.EResult> _onHideCallback;

        private bool _lockedButtons;
    }

    public class AppUpdateNotifyPopupView_Base : UIBase
    {
        public AppUpdateNotifyPopupView_Base() { }

        [SerializeField]
        protected Button BTN_Update;

        [SerializeField]
        protected Button BTN_NotNow;

        [SerializeField]
        protected Text TXT_Title;

        [SerializeField]
        protected Text TXT_Message;

        [SerializeField]
        protected Text TXT_UpdateCaption;

        [SerializeField]
        protected Text TXT_NotNowCaption;
    }
}
