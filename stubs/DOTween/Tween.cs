// Stand-in for DOTween's Tween, Tweener and Sequence and their settings: easing (by name or by a curve), relative values,
// callbacks, Play, Kill.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onStart;
        internal object target;
        internal Ease ease;
        internal UnityEngine.AnimationCurve curve;
        internal float duration, elapsed;
        internal bool active = true, started, unscaled, relative;
        internal int createdFrame;

        internal Tween(object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
            DOTween.Add(this);
        }

        internal abstract void Startup();

        /// <summary>Shows the tween at the eased position e (0 to 1, beyond for overshooting eases).</summary>
        internal abstract void Apply(float e);

        /// <summary>Moves the tween to the given time; at its end OnComplete fires once and the tween is killed.
        /// A tween whose target object is destroyed stops silently, as in DOTween's safe mode.</summary>
        internal void Goto(float time)
        {
            if (!active) return;
            if (target is UnityEngine.Object o && !o)
            {
                active = false;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            elapsed = Math.Min(time, duration);
            float t = duration <= 0f ? 1f : elapsed / duration;
            Apply(curve != null ? curve.Evaluate(t) : DOTween.Evaluate(ease, t));
            if (elapsed < duration || !active) return;
            active = false;
            onComplete?.Invoke();
        }

        internal void Stop(bool complete)
        {
            if (complete) Goto(duration);
            active = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration, Ease.OutQuad) { }
    }

    /// <summary>A tweener from the getter's value at its start to the end value, through the given interpolation.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> _get;
        private readonly Action<T> _set;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private T _start, _end;

        public TweenerCore(object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp, Func<T, T, T> add = null)
            : base(target, duration)
        {
            _get = get;
            _set = set;
            _end = end;
            _lerp = lerp;
            _add = add;
        }

        internal override void Startup()
        {
            _start = _get();
            if (relative && _add != null) _end = _add(_start, _end);
        }

        internal override void Apply(float e) => _set(_lerp(_start, _end, e));
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> _items = new List<(float, Tween, TweenCallback)>();
        private float _lastInsert;

        internal Sequence() : base(null, 0f, Ease.Linear) { }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Join(Tween t) => Insert(_lastInsert, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            _items.Add((atPosition, t, null));
            _lastInsert = atPosition;
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _lastInsert = duration;
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add((duration, null, callback));
            return this;
        }

        internal override void Startup()
        {
            List<(float, Tween, TweenCallback)> sorted = _items.OrderBy(i => i.at).ToList();
            _items.Clear();
            _items.AddRange(sorted);
        }

        /// <summary>Plays the nested tweens and callbacks the timeline has reached, in order of their place.</summary>
        internal override void Apply(float e)
        {
            float position = e * duration;
            for (int i = 0; i < _items.Count; i++)
            {
                (float at, Tween tween, TweenCallback callback) = _items[i];
                if (at > position || !active) return;
                if (tween != null) tween.Goto(position - at);
                else
                {
                    _items[i] = (at, null, null);
                    callback?.Invoke();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, UnityEngine.AnimationCurve curve) where T : Tween
        {
            t.curve = curve;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Tweens play as soon as they are made; Play only hands the tween back.</summary>
        public static T Play<T>(this T t) where T : Tween => t;

        public static void Kill(this Tween t, bool complete = false) => t?.Stop(complete);
    }
}
