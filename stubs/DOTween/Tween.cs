// Stand-in for DOTween (DG.Tweening): the tween base types, their settings and the enums src uses.
// Tweens run over the engine stand-in's simulated time (see TweenManager.cs).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        OutQuart,
        OutBack,
        OutBounce,
        OutElastic,
        InOutCirc,
        InOutFlash,
    }

    public enum LoopType
    {
        Yoyo,
    }

    /// <summary>A running tween. The runner advances it by Time.deltaTime each frame.</summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal int loops = 1;            // -1 = forever
        internal bool yoyo;
        internal TweenCallback onComplete;
        internal float elapsed;            // time inside the current loop
        internal int completedLoops;
        internal bool started;
        internal bool killed;

        /// <summary>Reads the start values (on the tween's first update, as DOTween does).</summary>
        internal abstract void Startup();

        /// <summary>Sets the property at the eased position (0 = start, 1 = end; may overshoot).</summary>
        internal abstract void Apply(float easedPosition);
    }

    public abstract class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of one property; the shortcut that made it supplies how to read and set it.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        private readonly Action startup;
        private readonly Action<float> apply;

        internal TweenerCore(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup(); }

        internal override void Apply(float easedPosition) { apply(easedPosition); }
    }
}
