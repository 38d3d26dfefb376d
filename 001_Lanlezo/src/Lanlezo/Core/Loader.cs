using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Lanlezo.Util;
using Lanlezo.Core.AppUpdateNotify;

namespace Lanlezo.Core
{
    public class Loader : MonoBehaviour
    {
        private static UnityEvent _onLoadComplete = new UnityEvent();
        public static UnityEvent OnLoadComplete { get => _onLoadComplete; private set => _onLoadComplete = value; }

        public static int NextSceneIdx = 1;
        private static bool _isDone;
        public static bool IsDone => _isDone;

        [SerializeField] private RectTransform _loadingGauge;
        [SerializeField] private GameObject    _bar;
        [SerializeField] private Image         _loadingMessage;

        [SerializeField] private List<Sprite> _loadingMessageSprites;
        [SerializeField] private List<Sprite> _loadingMessageSprites_kr;
        [SerializeField] private List<Sprite> _loadingMessageSprites_jp;

        [System.Serializable]
        public class LogoInfo
        {
            public Animator _animator;
            public Image _mainLogo;
            public List<Image> _subLogos;
        }

        [System.Serializable]
        public class LogoLanlezoOnly
        {
            public CanvasGroup  _canvasGroup;
            public LogoInfo     _lanlezo;
        }

        [System.Serializable]
        public class LogoWithPartner
        {
            public CanvasGroup  _canvasGroup;
            public LogoInfo     _lanlezo;
            public LogoInfo     _partner;
        }

        [Header("CI LOGO")]
        [Space] [SerializeField] private LogoLanlezoOnly  _logoLanlezoOnly;
        [SerializeField] private LogoWithPartner _logoWithParnter;

        private void Update()
        {
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private IEnumerator Start()
        {
            var result = AppUpdateNotifyManager.EResult.Close;

#if !GRM_BUSINESS_VERSION
            AppUpdateNotifyManager.ShowPopup(popupResult => result = popupResult) ;

            while (AppUpdateNotifyManager.IsVisiblePopup)
            {
                yield return null;
            }
#endif
        
            yield return CO_Loading(_logoLanlezoOnly._canvasGroup, _logoLanlezoOnly._lanlezo._animator.GetComponentsInChildren<Animator>());

            AfterProc();

            if (AppDataManager.IsBusinessProcessCompleted == false)
            {
                Debug.Log("OnClose CI Screen");
                yield return AppDataManager.BusinessProcess();
            }

            CIScreen.OnClose();
            NoticeManager.Instance()?.OpenNoticeCanvasIfNoticeExist();
            OnLoadComplete?.Invoke();

            _isDone = true;
            SceneUtil.LoadSceneCompletely(NextSceneIdx);
        }

        private void AfterProc()
        {
            void OnUpdateResult(AppUpdateNotifyManager.EResult result_)
            {
                switch (result_)
                {
                    case AppUpdateNotifyManager.EResult.Skip:
                        break;
                    case AppUpdateNotifyManager.EResult.Mandatory:
                        var url = "market://details?id=" + Application.identifier;
#if UNITY_IOS && !UNITY_EDITOR
                        url = "itms-apps://itunes.apple.com/app/id" + Application.identifier;
#endif                    
                        Application.OpenURL(url);
                        return;
                    case AppUpdateNotifyManager.EResult.Close:
                    default:
                        break;
                }
            };

            if (AppUpdateNotifyManager.SkippedCount() > 0)
            {
                Instantiate(Resources.Load<GameObject>("AppUpdateNotify/CanvasMixedAppUpdate"))
                    .GetComponent<IMXAppUpdateInfoCanvas>()
                    ._Initialize(OnUpdateResult, System.Array.Empty<AppUpdateNotifyManager.ANResponse>());
            }
        }

        private void ShowAppOpenAdIfAvailable()
        {
		
        }

        private void OnDestroy()
        {
        }

        private IEnumerator CO_Loading(CanvasGroup logoCanvasGroup, Animator[] animators)
        {
            CIScreen.OnOpen();

            float timer = 0f;
            yield return new WaitUntil(() =>
            {
                timer += Time.deltaTime;
                return CIScreen.IsAnimationComplete(animators) && timer >= 1;
            });

            if (logoCanvasGroup)
            {
                float alpha = logoCanvasGroup.alpha;

                while (alpha > 0f)
                {
                    logoCanvasGroup.alpha   = alpha;
                    alpha                  -= Time.deltaTime * 2.5f;
                    yield return null;
                }

                logoCanvasGroup.alpha = 0f;
                _logoLanlezoOnly._lanlezo._animator.gameObject.SetActive(false);
                CIScreen.SetAcive(false);
            }
        }
    }
}
