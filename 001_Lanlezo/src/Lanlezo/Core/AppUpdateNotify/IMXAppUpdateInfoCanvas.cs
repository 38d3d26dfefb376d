using System;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.Core.AppUpdateNotify
{
    /// <summary>
    /// Shown by the loader after the player skipped an update: its buttons report Skip, Mandatory (go to the store)
    /// or Close, and the canvas goes.
    /// </summary>
    public class IMXAppUpdateInfoCanvas : MonoBehaviour
    {
        [SerializeField] private Button _skipButton;
        [SerializeField] private Button _updateButton;
        [SerializeField] private Button _closeButton;

        private Action<AppUpdateNotifyManager.EResult> _onResult;

        public void _Initialize(Action<AppUpdateNotifyManager.EResult> onResult, AppUpdateNotifyManager.ANResponse[] responses)
        {
            _onResult = onResult;
            // Loaded just before the game scene: it stays until one of its buttons answers it.
            DontDestroyOnLoad(gameObject);
            _skipButton.onClick.AddListener(() => Close(AppUpdateNotifyManager.EResult.Skip));
            _updateButton.onClick.AddListener(() => Close(AppUpdateNotifyManager.EResult.Mandatory));
            _closeButton.onClick.AddListener(() => Close(AppUpdateNotifyManager.EResult.Close));
        }

        private void Close(AppUpdateNotifyManager.EResult result)
        {
            Destroy(gameObject);
            _onResult?.Invoke(result);
        }
    }
}
