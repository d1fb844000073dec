// Stand-in for DOTween (DG.Tweening): the eases, the tween list and the hidden runner object that
// advances every tween by the engine stand-in's Time.deltaTime in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class EaseFunctions
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutQuart:
                    {
                        float u = t - 1f;
                        return 1f - u * u * u * u;
                    }
                case Ease.OutBack:
                    {
                        // The overshoot is fixed at 1.70158, which is DOTween's default; DOTween
                        // can change it through a SetEase overload with an overshoot argument, but
                        // this stub has no such overload.
                        const float s = 1.70158f;
                        float u = t - 1f;
                        return u * u * ((s + 1f) * u + s) + 1f;
                    }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic:
                    {
                        // The period is fixed at 0.3 and the amplitude at 1. DOTween can set both
                        // through a SetEase overload that takes amplitude and period, but this
                        // stub only accepts the ease itself.
                        const float p = 0.3f;
                        const float s = p / 4f;
                        return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * (2 * Math.PI) / p) + 1);
                    }
                case Ease.InOutCirc:
                    if (t < 0.5f)
                        return (float)(-0.5 * (Math.Sqrt(1 - 4 * t * t) - 1));
                    {
                        float u = 2f * t - 2f;
                        return (float)(0.5 * (Math.Sqrt(1 - u * u) + 1));
                    }
                case Ease.InOutFlash:
                    // Two flashes: 0 -> 1 -> 0 -> 1 over the tween.
                    return (float)(0.5 - 0.5 * Math.Cos(Math.PI * 3 * t));
                default:
                    return t;
            }
        }
    }

    internal static class TweenManager
    {
        // Tolerance for the float sums of frame steps (30 x 1/30 s may come out a hair under 1 s).
        private const float Epsilon = 1e-4f;

        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        static TweenManager()
        {
            EngineLoop.OnReset += () =>
            {
                tweens.Clear();
                runner = null;
            };
        }

        public static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        public static void Update(float deltaTime)
        {
            // Tweens made during this pass (e.g. in an OnComplete) start on the next frame.
            var snapshot = tweens.ToArray();
            foreach (var t in snapshot)
            {
                if (t.killed) continue;
                if (t.target == null)
                {
                    Kill(t); // its object was destroyed
                    continue;
                }
                try
                {
                    Step(t, deltaTime);
                }
                catch (Exception e)
                {
                    Kill(t);
                    Debug.LogError("DOTween: a tween or its callback failed and was killed: " + e);
                }
            }
        }

        private static void Kill(Tween t)
        {
            t.killed = true;
            tweens.Remove(t);
        }

        private static void Step(Tween t, float deltaTime)
        {
            if (!t.started)
            {
                t.started = true;
                t.Startup();
            }
            t.elapsed += deltaTime;
            while (true)
            {
                bool backward = t.yoyo && (t.completedLoops % 2 == 1);
                if (t.duration > 0f && t.elapsed < t.duration - Epsilon)
                {
                    float p = t.elapsed / t.duration;
                    t.Apply(EaseFunctions.Evaluate(t.ease, backward ? 1f - p : p));
                    return;
                }
                // The current loop ends this frame.
                t.Apply(backward ? 0f : 1f);
                t.completedLoops++;
                if (t.loops >= 0 && t.completedLoops >= t.loops)
                {
                    Kill(t);
                    t.onComplete?.Invoke();
                    return;
                }
                if (t.duration <= 0f)
                {
                    t.elapsed = 0f; // a zero-length loop takes one frame
                    return;
                }
                t.elapsed = Math.Max(0f, t.elapsed - t.duration);
            }
        }
    }

    /// <summary>The hidden object that drives all tweens (made on the first tween, kept across scenes).</summary>
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
