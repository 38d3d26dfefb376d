using System;
using System.Collections;
using UnityEngine;

namespace Lanlezo.UIv2
{
    /// <summary>
    /// Hides views: the view goes once its hide transition has run, then onHidden is called with it.
    /// </summary>
    public class UIHandler : PersistentSingleton<UIHandler>
    {
        private const float HIDE_TIME = 0.25f;

        public void Hide(UIBase view, Action<UIBase> onHidden)
        {
            StartCoroutine(Co_Hide(view, onHidden));
        }

        private IEnumerator Co_Hide(UIBase view, Action<UIBase> onHidden)
        {
            yield return new WaitForSecondsRealtime(HIDE_TIME);
            view.gameObject.SetActive(false);
            onHidden?.Invoke(view);
        }
    }
}
