using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.Ads
{
    public class AdTestUI : MonoBehaviour
    {
        /// <summary>
        /// Text element that the test panel's log is written into.
        /// </summary>
        [SerializeField] private Text _log;
        private static AdTestUI _it;

        public static void Create()
        {
        }

        void Start()
        {
        }


        public void OnShowBanner()
        {

        }

        public void OnClose()
        {

        }

        public void OnHideBanner()
        {

        }

        public void OnShowInterstitial()
        {

        }

        public void OnShowRewardVideo()
        {

        }

        public void OnClearLog()
        {

        }

        private void AppendLog(string text)
        {

        }

        /// <summary>
        /// The signature matches AdManager's interstitial callback type, Action&lt;bool&gt;.
        /// </summary>
        private void OnInterstitialResult(bool result)
        {
        }

        /// <summary>
        /// The signature matches AdManager's rewarded video callback type,
        /// Action&lt;AdManager.Code&gt;.
        /// </summary>
        private void OnRewardedVideoResult(AdManager.Code code)
        {
        }
    }
}
