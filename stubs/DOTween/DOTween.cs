// Stand-in for DOTween's DOTween, DOVirtual, Ease and option enums: the tweens advance each frame of the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutSine, OutQuad, OutCubic, OutBack }

    public enum RotateMode { Fast, LocalAxisAdd }

    public enum AxisConstraint { None = 0, Y = 4 }

    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.BehavioursUpdated += Update;
            EngineLoop.Cleared += () => Tweens.Clear();
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>A new tween plays from the next frame: one made during a frame's Update gets none of that frame's time.</summary>
        internal static void Add(Tween t)
        {
            t.createdFrame = EngineLoop.InStep ? Time.frameCount : -1;
            Tweens.Add(t);
        }

        internal static void Remove(Tween t) => Tweens.Remove(t);

        internal static int Complete(object target)
        {
            List<Tween> found = Tweens.FindAll(t => t.active && ReferenceEquals(t.target, target));
            foreach (Tween t in found) t.Stop(true);
            return found.Count;
        }

        private static void Update()
        {
            foreach (Tween t in Tweens.ToArray())
                if (t.active && t.createdFrame != Time.frameCount) t.Goto(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
            Tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Penner's easing equations for the eases the game names.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCubic: return (t - 1f) * (t - 1f) * (t - 1f) + 1f;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence().AppendInterval(delay);
            s.onComplete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }
}
