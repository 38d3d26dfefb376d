// Stand-in for DOTween's shortcut extensions on Transform: each tween drives the transform's real position, rotation or scale.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        private static Tweener To(Transform t, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end)
            => new TweenerCore<Vector3>(t, d, get, set, end, Lerp, (a, b) => a + b);

        private static Tweener To(Transform t, float d, Func<Quaternion> get, Action<Quaternion> set, Quaternion end, Func<Quaternion, Quaternion, float, Quaternion> lerp = null)
            => new TweenerCore<Quaternion>(t, d, get, set, end, lerp ?? Quaternion.Slerp);

        private static Tweener Rotate(Transform t, float d, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, RotateMode mode)
            => mode == RotateMode.LocalAxisAdd
                ? To(t, d, get, set, Quaternion.identity, (s, _, e) => s * Quaternion.Euler(end * e))
                : To(t, d, get, set, Quaternion.Euler(end));

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => new TweenerCore<float>(target, duration, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z),
                endValue, (a, b, e) => a + (b - a) * e, (a, b) => a + b);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => To(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(target, duration, () => target.rotation, q => target.rotation = q, endValue, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(target, duration, () => target.localRotation, q => target.localRotation = q, endValue, mode);

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => To(target, duration, () => target.rotation, q => target.rotation = q, endValue);

        /// <summary>Turns the transform to look at the point; AxisConstraint.Y turns it about the Y axis only.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
            => To(target, duration, () => target.rotation, q => target.rotation = q, Quaternion.identity, (s, _, e) =>
            {
                Vector3 dir = towards - target.position;
                if (axisConstraint == AxisConstraint.Y) dir.y = 0f;
                return Quaternion.Slerp(s, Quaternion.LookRotation(dir), e);
            });

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
            => Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration);

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
            => Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration);

        /// <summary>A straight line to the end, with numJumps hops of jumpPower height above it (each a parabola).</summary>
        private static Sequence Jump(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float power, int jumps, float duration)
        {
            Tweener move = new TweenerCore<Vector3>(target, duration, get, set, end, (a, b, e) =>
            {
                float hop = e >= 1f ? 0f : e * jumps % 1f;
                return Lerp(a, b, e) + Vector3.up * (4f * power * hop * (1f - hop));
            }).SetEase(Ease.Linear);
            Sequence s = DOTween.Sequence().Append(move);
            s.target = target;
            return s;
        }

        /// <summary>Shakes the scale about its start towards punch, swinging back with elasticity and fading to the start.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            int swings = Math.Max(2, (int)(vibrato * duration));
            return new TweenerCore<Vector3>(target, duration, () => target.localScale, v => target.localScale = v, punch, (a, p, e) =>
            {
                float wave = (float)Math.Sin(Math.PI * swings * e) * (1f - e);
                return a + p * (wave < 0f ? wave * elasticity : wave);
            });
        }

        /// <summary>Sends every running tween on this transform to its end, with its OnComplete; returns how many.</summary>
        public static int DOComplete(this Transform target) => DOTween.Complete(target);
    }
}
