/*
 * Runs the UMP consent flow at startup and reports back through one callback. RunUMPProc first
 * calls Init, which refreshes consent information through ConsentInformation.Update and marks the
 * helper as initialised. From CanRequestAds and ConsentStatus it then either finishes at once or
 * loads and shows the consent form through LoadAndShowConsentFormIfRequired. Each branch,
 * including the one taken after the form is dismissed, ends by calling doneCallback once. Every
 * step logs an EFunnelType marker through SendFunnelEvent, so the path taken can be followed in
 * the logs.
 */
using System;
using Lanlezo.Core;
using Lanlezo.Util;
using UnityEngine;
using GoogleMobileAds.Ump.Api;

namespace Lanlezo.Ads
{
    public static class UMPHelper
    {
        static readonly LogClassPrinter _logPrinter = new LogClassPrinter(nameof(UMPHelper));

        /// <summary>
        /// Funnel markers logged at each step. The number prefix groups the stage: 01xx for the
        /// update, 02xx for the init result and 03xx for the consent form. Names that share a
        /// prefix, such as 0221_ or 0331_, are alternative outcomes of the same check.
        /// </summary>
        enum EFunnelType
        {
            ump_0100_call_init,
            ump_0110_call_update,
            ump_0111_callback_update,
            ump_0112_update_haserror,
            ump_0113_done_update,
            ump_0200_callback_init,
            ump_0210_failed_init,
            ump_0220_canrequestads,
            ump_0221_notrequired,
            ump_0221_obtained,
            ump_0221_required,
            ump_0221_unknown,

            ump_0300_call_showpopup,
            ump_0310_callback_shopopup,
            ump_0320_haserror,
            ump_0330_isok,
            ump_0331_notrequired,
            ump_0331_obtained,
            ump_0331_required,
            ump_0331_unknown,
        }

        /// <summary>
        /// Name of the local save that holds the is_first key, which IsFirst reads and
        /// MarkedAsNotFirst writes.
        /// </summary>
        const string SAVE_FILE_NAME = "sa_umph";

        /// <summary>
        /// Backing flag for IsInited. It is written by the Update callback in Init and again in
        /// RunUMPProc with the result that Init reports.
        /// </summary>
        static bool _isInited = false;

        /// <summary>
        /// UMP init() 까지 의 처리 됐을 경우
        /// </summary>
        public static bool IsInited
        {
            get => _isInited;
            private set
            {
                _isInited = value;
            }
        }

        /// <summary>
        /// CanRequestAds 가 true 일 경우
        /// </summary>
        public static bool CanRequestAds
        {
            // Read from ConsentInformation on every access, so it reflects the latest Update or
            // form result rather than a cached value.
            get => ConsentInformation.CanRequestAds();
        }

        public static bool IsNotRequiredStatus
        {
            // True only for ConsentStatus.NotRequired; RunUMPProc checks it both before and after
            // the consent form.
            get => (ConsentInformation.ConsentStatus == ConsentStatus.NotRequired);
        }

        static bool IsFirst
        {
            get
            {
                // Only the presence of the key matters: any stored value, including the "false"
                // written by MarkedAsNotFirst, makes IsFirst return false.
                if (LocalSaveString.Instance.TryGetString(SAVE_FILE_NAME, "is_first", out string value_))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Entry point of the flow. doneCallback is invoked once on every branch, so callers can
        /// continue startup from it whatever the consent outcome.
        /// </summary>
        public static void RunUMPProc(Action doneCallback)
        {
            var funcPrinter = _logPrinter.GetFuncPrinter();

            funcPrinter.AppendEnd("doneCallback", doneCallback);
            SendFunnelEvent(EFunnelType.ump_0100_call_init);

            funcPrinter.DoPrint();

            Init(
                result_ =>
                {
                    SendFunnelEvent(EFunnelType.ump_0200_callback_init);

                    IsInited = result_;
                    if (result_ == false)
                    {
                        SendFunnelEvent(EFunnelType.ump_0210_failed_init);

                        doneCallback();
                    }
                    else
                    {
                        // CanRequestAds is checked before the status, so the form is never loaded
                        // when ads are already allowed. For example, CanRequestAds false with
                        // status Obtained logs ump_0221_obtained and finishes without a form.
                        if (CanRequestAds == true)
                        {
                            SendFunnelEvent(EFunnelType.ump_0220_canrequestads);

                            doneCallback();
                        }
                        else
                        {
                            if (IsNotRequiredStatus == true)
                            {
                                SendFunnelEvent(EFunnelType.ump_0221_notrequired);
                                doneCallback();
                            }
                            else if (ConsentInformation.ConsentStatus == ConsentStatus.Obtained)
                            {
                                SendFunnelEvent(EFunnelType.ump_0221_obtained);

                                doneCallback();
                            }
                            else if (ConsentInformation.ConsentStatus == ConsentStatus.Required)
                            {
                                SendFunnelEvent(EFunnelType.ump_0221_required);

                                funcPrinter.DoPrint();
                                // Only the Required status reaches the consent form. The callback
                                // runs when the form is dismissed or fails to load.
                                LoadAndShowConsentFormIfRequired(error_ =>
                                {
                                    SendFunnelEvent(EFunnelType.ump_0310_callback_shopopup);

                                    // Passes the captured printer to _logPrinter by reference
                                    // before the dismissal result is appended to it.
                                    _logPrinter.SetFuncPrinter(ref funcPrinter);
                                    funcPrinter.Append("has error", (error_ != null));
                                    if (error_ != null)
                                    {
                                        SendFunnelEvent(EFunnelType.ump_0320_haserror);

                                        // A form error is logged, but the flow still ends through
                                        // doneCallback.
                                        doneCallback();
                                    }
                                    else
                                    {
                                        SendFunnelEvent(EFunnelType.ump_0330_isok);

                                        // The status is re-read after dismissal only to log the
                                        // outcome; doneCallback follows whatever it is.
                                        if (IsNotRequiredStatus == true)
                                        {
                                            SendFunnelEvent(EFunnelType.ump_0331_notrequired);
                                        }
                                        else if (ConsentInformation.ConsentStatus == ConsentStatus.Obtained)
                                        {
                                            SendFunnelEvent(EFunnelType.ump_0331_obtained);
                                        }
                                        else if (ConsentInformation.ConsentStatus == ConsentStatus.Required)
                                        {
                                            SendFunnelEvent(EFunnelType.ump_0331_required);
                                        }
                                        else
                                        {
                                            SendFunnelEvent(EFunnelType.ump_0331_unknown);
                                        }

                                        doneCallback();
                                    }
                                });
                            }
                            else
                            {
                                SendFunnelEvent(EFunnelType.ump_0221_unknown);

                                doneCallback();
                            }
                        }
                    }
                }
            );
        }

		/// <summary>
		/// Helper method to load and show the consent form, if consents are insufficient
		/// </summary>
		static void LoadAndShowConsentFormIfRequired(Action<FormError> onDismissed)
		{
            var funcPrinter = _logPrinter.GetFuncPrinter();

			//Loads a consent form. Must be called on the main thread.
			ConsentForm.Load(
                (form, formError) =>
                {
                    funcPrinter.AppendEnd("formCheck", (form != null));
                    funcPrinter.DoPrint();

                    // With a form, onDismissed is handed to Show and runs on dismissal. Without
                    // one, it is called directly with the load error, and a null onDismissed is
                    // skipped.
                    if(form != null)
                    {
						form.Show(onDismissed);
                    }
                    else
                    {
                        if (onDismissed != null)
                        {
                            onDismissed(formError);
                        }
                    }
                }
            );
		}

        static void SendFunnelEvent(EFunnelType funnelType)
        {
            // Writes the marker through _logPrinter, with the text built by GetFormatString from
            // the enum value.
            _logPrinter.Log("{0} : {1}", _logPrinter.GetFormatString(funnelType));
        }

        static void Init(Action<bool> doneCallback)
        {
            var funcPrinter = _logPrinter.GetFuncPrinter();

            ConsentRequestParameters param = new ConsentRequestParameters()
			{
				TagForUnderAgeOfConsent = false,
			};

            // UMP debug settings: the listed hashed test device IDs are treated as if they were
            // located in the EEA.
            param.ConsentDebugSettings = new ConsentDebugSettings
            {
                DebugGeography = DebugGeography.EEA,
                TestDeviceHashedIds = new System.Collections.Generic.List<string>()
                {
                    "TEST_DEVICE_HASHED_ID_1",
                    "TEST_DEVICE_HASHED_ID_2"
                }
            };

            funcPrinter.AppendEnd("param.TagForUnderAgeOfConsent", param.TagForUnderAgeOfConsent);

            // Check the current consent information status.
            ConsentInformation.Update(param,
                    error_ =>
                    {
                        SendFunnelEvent(EFunnelType.ump_0111_callback_update);

                        funcPrinter.Append("has error", (error_ != null));
                        // An update error is only logged. The callback still sets IsInited and
                        // reports true, so RunUMPProc goes on to check CanRequestAds against
                        // whatever state UMP holds.
                        if (error_ != null)
                        {
                            SendFunnelEvent(EFunnelType.ump_0112_update_haserror);
                        }

                        funcPrinter.AppendEnd("CanRequestAds", ConsentInformation.CanRequestAds());
                        funcPrinter.DoPrint();
                        // The consent information has been updated.
                        // You are now ready to check if a form is available.
                        IsInited = true;
                        doneCallback(true);
                    }
                );
            
            // Sent after Update has been issued. Whether it is logged before or after
            // ump_0111_callback_update depends on when Update runs its callback.
            SendFunnelEvent(EFunnelType.ump_0110_call_update);
        }

        static void MarkedAsNotFirst()
        {
            // Stores the key that makes IsFirst return false on later reads.
            LocalSaveString.Instance.TrySetString(SAVE_FILE_NAME, "is_first", "false");
        }
    }
}
