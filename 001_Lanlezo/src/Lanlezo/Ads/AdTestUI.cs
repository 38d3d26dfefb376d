/*
 * Test panel whose buttons call AdManager's banner, interstitial and rewarded-video methods and
 * append each outcome as a line to a UI Text. Create and OnClose keep at most one panel open
 * through the static _it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.Ads
{
    public class AdTestUI : MonoBehaviour
    {
        [SerializeField] private Text _log;
        private static AdTestUI _it;

        /// <summary>
        /// Opens the panel (the AdTestUI prefab in Resources) once.
        /// </summary>
        public static void Create()
        {
            if (_it == null)
            {
                // The prefab must sit in a Resources folder under the class name; Resources.Load
                // returns null otherwise.
                _it = Instantiate(Resources.Load<AdTestUI>(nameof(AdTestUI)));
            }
        }

        void Start()
        {
        }


        public void OnShowBanner()
        {
            AdManager.ShowBanner();
            // Read right after the call, so it stays false when ads aren't running, because
            // ShowBanner then changes nothing.
            AppendLog($"Banner visible : {AdManager.IsVisibleBanner}");
        }

        public void OnClose()
        {
            // Clearing _it lets the next Create open a fresh panel.
            _it = null;
            Destroy(gameObject);
        }

        public void OnHideBanner()
        {
            AdManager.HideBanner();
            AppendLog($"Banner visible : {AdManager.IsVisibleBanner}");
        }

        public void OnShowInterstitial()
        {
            AdManager.ShowInterstitial(OnInterstitialResult);
        }

        public void OnShowRewardVideo()
        {
            AdManager.ShowRewardedVideo(OnRewardedVideoResult);
        }

        public void OnClearLog()
        {
            _log.text = string.Empty;
        }

        private void AppendLog(string text)
        {
            _log.text += text + "\n";
        }

        private void OnInterstitialResult(bool result)
        {
            AppendLog($"Interstitial : {result}");
        }

        private void OnRewardedVideoResult(AdManager.Code code)
        {
            AppendLog($"RewardedVideo : {code}");
        }
    }
}
