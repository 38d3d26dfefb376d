using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// Opens the notice canvas at the end of loading when there is a notice to show; Instance() is null when the
    /// scene holds none.
    /// </summary>
    public class NoticeManager : MonoBehaviour
    {
        [SerializeField] private GameObject _noticeCanvas;
        [SerializeField] private string _notice;

        private static NoticeManager _instance;

        public static NoticeManager Instance() => _instance;

        private void Awake()
        {
            _instance = this;
        }

        public void OpenNoticeCanvasIfNoticeExist()
        {
            if (!string.IsNullOrEmpty(_notice))
                _noticeCanvas.SetActive(true);
        }
    }
}
