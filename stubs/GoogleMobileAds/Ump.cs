// Stand-in for Google's User Messaging Platform (GoogleMobileAds.Ump.Api): an update answers after a moment with the
// consent status of the user's region; a consent form, once shown, closes with the user's answer.
// Stand-in API: ConsentInformation.Required (the region asks for consent), ConsentInformation.FailNextUpdate,
// ConsentForm.UserConsents (the next answer: true consents, false leaves without consent), ConsentForm.Shown.
// A run starts with the environment's UMP_CONSENT_REQUIRED=1 (Required) and UMP_USER_CONSENTS=0 (UserConsents false).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Ump.Api
{
    public enum ConsentStatus { Unknown, NotRequired, Obtained, Required }

    public enum DebugGeography { Disabled, EEA }

    public class FormError { }

    public class ConsentDebugSettings
    {
        public DebugGeography DebugGeography { get; set; }
        public List<string> TestDeviceHashedIds { get; set; }
    }

    public class ConsentRequestParameters
    {
        public bool TagForUnderAgeOfConsent { get; set; }
        public ConsentDebugSettings ConsentDebugSettings { get; set; }
    }

    public static class ConsentInformation
    {
        public static bool Required = Environment.GetEnvironmentVariable("UMP_CONSENT_REQUIRED") == "1", FailNextUpdate;
        public static ConsentStatus ConsentStatus { get; internal set; }

        static ConsentInformation() => EngineLoop.Cleared += () =>
        {
            Required = FailNextUpdate = false;
            ConsentStatus = ConsentStatus.Unknown;
            (ConsentForm.UserConsents, ConsentForm.Shown) = (true, 0);
        };

        public static bool CanRequestAds() => ConsentStatus == ConsentStatus.Obtained || ConsentStatus == ConsentStatus.NotRequired;

        /// <summary>The debug geography applies only to listed test devices, which this one is not.</summary>
        public static void Update(ConsentRequestParameters request, Action<FormError> consentInfoUpdateCallback)
        {
            bool fail = FailNextUpdate;
            FailNextUpdate = false;
            EngineLoop.After(0.5f, () =>
            {
                if (!fail && ConsentStatus != ConsentStatus.Obtained)
                    ConsentStatus = Required ? ConsentStatus.Required : ConsentStatus.NotRequired;
                consentInfoUpdateCallback(fail ? new FormError() : null);
            });
        }
    }

    public class ConsentForm
    {
        public static bool UserConsents = Environment.GetEnvironmentVariable("UMP_USER_CONSENTS") != "0";
        public static int Shown;

        public static void Load(Action<ConsentForm, FormError> formLoadCallback)
            => EngineLoop.After(0.2f, () => formLoadCallback(new ConsentForm(), null));

        public void Show(Action<FormError> formDismissedCallback)
        {
            Shown++;
            EngineLoop.After(1f, () =>
            {
                if (UserConsents) ConsentInformation.ConsentStatus = ConsentStatus.Obtained;
                formDismissedCallback(null);
            });
        }
    }
}
