using Il2CppDummyDll;
using System;
using System.Collections.Generic;
using Lanlezo.UIv2;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.Core.AppUpdateNotify
{
    /// <summary>
    /// Popup view that turns a button press into an EResult and passes it to _onHideCallback once
    /// the hide completes.
    /// </summary>
    [Token(Token = "0x20002F7")]
    public class AppUpdateNotifyPopupView : AppUpdateNotifyPopupView_Base
    {
        [Token(Token = "0x6001440")]
        [Address(RVA = "0x1C55B90", Offset = "0x1C54B90", VA = "0x1C55B90")]
        public void Show(Action<AppUpdateNotifyManager.EResult> onHideCallback)
        {
            this._onHideCallback = onHideCallback;
            this._lockedButtons = false;
            this.RefreshView();
            this.gameObject.SetActive(true);
        }

        [Token(Token = "0x6001441")]
        [Address(RVA = "0x1C55E74", Offset = "0x1C54E74", VA = "0x1C55E74")]
        public void Hide()
        {
            this._lockedButtons = true;
            UIHandler.Instance.Hide(this, null);
        }

        [Token(Token = "0x6001442")]
        [Address(RVA = "0x1C55EDC", Offset = "0x1C54EDC", VA = "0x1C55EDC", Slot = "6")]
        public override void OnButtonEvent(Button button) 
        {
            // Set by _Hide before hiding starts, so taps during the hide transition are dropped
            // and a second result is never reported.
            if (this._lockedButtons)
                return;

            if (button == this.BTN_Update)
            {
                this._Hide(AppUpdateNotifyManager.EResult.Update);
            }
            else
            {
                // Any button other than the two known ones is ignored.
                if (button != this.BTN_NotNow)
                    return;
                this._Hide(AppUpdateNotifyManager.EResult.NotNow);
            }
        }

        [Token(Token = "0x6001443")]
        [Address(RVA = "0x1C55CD8", Offset = "0x1C54CD8", VA = "0x1C55CD8")]
        private bool RefreshView()
        {
            if (!_textSet.TryGetValue(App.Language, out var text))
                return false;
            this.TXT_Title.text = text.Title;
            this.TXT_Message.text = text.Message;
            this.TXT_UpdateCaption.text = text.Update;
            this.TXT_NotNowCaption.text = text.NotNow;
            return true;
        }

        [Token(Token = "0x6001444")]
        [Address(RVA = "0x1C55E7C", Offset = "0x1C54E7C", VA = "0x1C55E7C")]
        private void _Hide(AppUpdateNotifyManager.EResult result)
        {
            // Lock before asking UIHandler to hide. Otherwise a tap arriving while the hide runs
            // would start a second hide and report another result.
            this._lockedButtons = true;
            // The callback runs from UIHandler's hide completion, not immediately. It captures
            // result, so the caller learns the choice only after the popup is gone.
            UIHandler.Instance.Hide(this, delegate(UIBase view_)
            {
                // Read at completion time, so whatever callback is stored then is the one invoked.
                // If none is stored, the result is dropped.
                Action<AppUpdateNotifyManager.EResult> action = this._onHideCallback;
                if (action == null)
                    return;
                action(result);
            });

        }

        [Token(Token = "0x6001445")]
        [Address(RVA = "0x1C55FA4", Offset = "0x1C54FA4", VA = "0x1C55FA4")]
        public AppUpdateNotifyPopupView() { }

        [Token(Token = "0x6001446")]
        [Address(RVA = "0x1C55FB4", Offset = "0x1C54FB4", VA = "0x1C55FB4")]
        static AppUpdateNotifyPopupView()
        {
            _textSet = new Dictionary<SystemLanguage, AppUpdateNotifyPopupView.LocalizeText>
            {
                { SystemLanguage.English, new LocalizeText("Update available", "A new version of the game is out. Update now to play with the latest changes.", "Update", "Not now") }
            };
        }

        /// <summary>
        /// One language's strings for the title, the message and the two button captions. The
        /// setters are private.
        /// </summary>
        [Token(Token = "0x20002F8")]
        private class LocalizeText
        {
            public LocalizeText(string title, string message, string update, string notNow)
            {
                Title = title;
                Message = message;
                Update = update;
                NotNow = notNow;
            }

            [Token(Token = "0x17000327")]
            public string Title { [Token(Token = "0x6001447")] [Address(RVA = "0x1C56884", Offset = "0x1C55884", VA = "0x1C56884")] get
            {
                return _title;
            } [Token(Token = "0x6001448")] [Address(RVA = "0x1C5688C", Offset = "0x1C5588C", VA = "0x1C5688C")] private set
            {
                _title = value;
            } }

            [Token(Token = "0x17000328")]
            public string Message { [Token(Token = "0x6001449")] [Address(RVA = "0x1C56894", Offset = "0x1C55894", VA = "0x1C56894")] get
            {
                return _message;
            } [Token(Token = "0x600144A")] [Address(RVA = "0x1C5689C", Offset = "0x1C5589C", VA = "0x1C5689C")] private set
            {
                _message = value;
            } }

            [Token(Token = "0x17000329")]
            public string Update { [Token(Token = "0x600144B")] [Address(RVA = "0x1C568A4", Offset = "0x1C558A4", VA = "0x1C568A4")] get
            {
                return _update;
            } [Token(Token = "0x600144C")] [Address(RVA = "0x1C568AC", Offset = "0x1C558AC", VA = "0x1C568AC")] private set
            {
                _update = value;
            } }

            [Token(Token = "0x1700032A")]
            public string NotNow { [Token(Token = "0x600144D")] [Address(RVA = "0x1C568B4", Offset = "0x1C558B4", VA = "0x1C568B4")] get
            {
                return _notNow;
            } [Token(Token = "0x600144E")] [Address(RVA = "0x1C568BC", Offset = "0x1C558BC", VA = "0x1C568BC")] private set
            {
                _notNow = value;
            } }

            [Token(Token = "0x4000EA5")]
            [FieldOffset(Offset = "0x10")]
            private string _title;

            [Token(Token = "0x4000EA6")]
            [FieldOffset(Offset = "0x18")]
            private string _message;

            [Token(Token = "0x4000EA7")]
            [FieldOffset(Offset = "0x20")]
            private string _update;

            [Token(Token = "0x4000EA8")]
            [FieldOffset(Offset = "0x28")]
            private string _notNow;
        }

        /// <summary>
        /// Shared by all instances. Keyed by Unity's SystemLanguage, which is how the text is
        /// picked for the device language.
        /// </summary>
        [Token(Token = "0x4000EA2")]
        [FieldOffset(Offset = "0x0")]
        private static readonly Dictionary<SystemLanguage, AppUpdateNotifyPopupView.LocalizeText> _textSet;

        [Token(Token = "0x4000EA3")]
        [FieldOffset(Offset = "0x50")]
        private Action<AppUpdateNotifyManager.EResult> _onHideCallback;

        /// <summary>
        /// Starts false; _Hide sets it.
        /// </summary>
        [Token(Token = "0x4000EA4")]
        [FieldOffset(Offset = "0x58")]
        private bool _lockedButtons;
    }

    [Token(Token = "0x20002F9")]
    public class AppUpdateNotifyPopupView_Base : UIBase
    {
        [Token(Token = "0x6001450")]
        [Address(RVA = "0x1C55FAC", Offset = "0x1C54FAC", VA = "0x1C55FAC")]
        public AppUpdateNotifyPopupView_Base() { }

        /// <summary>
        /// These fields are assigned in the prefab through SerializeField. OnButtonEvent matches
        /// the pressed button by reference against BTN_Update and BTN_NotNow.
        /// </summary>
        [Token(Token = "0x4000EA9")]
        [FieldOffset(Offset = "0x20")]
        [SerializeField]
        protected Button BTN_Update;

        [Token(Token = "0x4000EAA")]
        [FieldOffset(Offset = "0x28")]
        [SerializeField]
        protected Button BTN_NotNow;

        [Token(Token = "0x4000EAB")]
        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        protected Text TXT_Title;

        [Token(Token = "0x4000EAC")]
        [FieldOffset(Offset = "0x38")]
        [SerializeField]
        protected Text TXT_Message;

        [Token(Token = "0x4000EAD")]
        [FieldOffset(Offset = "0x40")]
        [SerializeField]
        protected Text TXT_UpdateCaption;

        [Token(Token = "0x4000EAE")]
        [FieldOffset(Offset = "0x48")]
        [SerializeField]
        protected Text TXT_NotNowCaption;
    }
}
