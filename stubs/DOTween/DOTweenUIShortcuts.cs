// Stand-in for DOTween's UI shortcuts: they tween an Image's fill and a RectTransform's anchored position.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenUIShortcuts
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => new TweenerCore<float>(target, duration, () => target.fillAmount, v => target.fillAmount = v, endValue, (a, b, e) => a + (b - a) * e);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
            => new TweenerCore<Vector2>(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, (a, b, e) => a + (b - a) * e);
    }
}
