using UnityEngine;
using Lanlezo.Ads.AppOpenAdapter;

namespace Lanlezo.Ads
{
    /// <summary>
    /// AppOpen 광고 관리
    /// Lifecycle:
    /// - AppOpenAdManager.Instance.LoadAd()                    // 광고 로드
    /// - AppOpenAdManager.Instance.ShowAdIfAvailable()         // 표시 가능할 때 표시
    /// </summary>
    public class AppOpenAdManager
    {
        /// <summary>
        /// This is a plain class, not a MonoBehaviour, so Unity never calls lifecycle methods on
        /// it. Callers reach it through the static Instance.
        /// </summary>
        private static AppOpenAdManager _instance;
        /// <summary>
        /// Held as the IAppOpenAdapter interface, so the manager is not tied to one concrete ad SDK
        /// implementation.
        /// </summary>
        private IAppOpenAdapter _adapter;

        public static AppOpenAdManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppOpenAdManager();
                    _instance.InitAdapter();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 광고가 표시 중인지 여부
        /// </summary>
        public bool IsShowingAd
        {
            get
            {
                return _adapter.IsShowingAd;
            }
        }

        /// <summary>
        /// 광고가 사용 가능한지 여부
        /// </summary>
        public bool IsAdAvailable
        {
            get 
            {
                return _adapter.IsAdAvailable;
            }
        }

        /// <summary>
        /// 어댑터 초기화
        /// </summary>
        private void InitAdapter()
        {
            _adapter = new AdmobAdapter();
        }

        /// <summary>
        /// 광고 로드
        /// </summary>
        public void LoadAd()
        {
            _adapter.LoadAd();
        }

        /// <summary>
        /// 광고 표시
        /// </summary>
        public void ShowAdIfAvailable()
        {
            _adapter.ShowAdIfAvailable();
        }
    }
}
