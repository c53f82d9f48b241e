// Replacement for DOTween (DG.Tweening), written for this project from the game's calls; not DOTween's
// code. Tweens really move values over the engine stand-in's steps, on scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutBack, OutBounce }
    public enum LoopType { Restart }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal bool started, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Func<Action<float>> begin;
        Action<float> apply;

        /// <summary>Advances the tween; at its end it completes (or restarts its loop).</summary>
        internal void Update(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) { started = true; apply = begin(); }
            float p = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            apply(Evaluate(p));
            if (p < 1) return;
            if (loops == -1 || ++loopsDone < loops) { elapsed = delay; return; }
            Complete();
        }

        internal void Complete()
        {
            if (!started) { started = true; apply = begin(); }
            apply(Evaluate(1));
            killed = true;
            onComplete?.Invoke();
        }

        float Evaluate(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.OutBack: { const float c1 = 1.70158f, c3 = c1 + 1; return 1 + c3 * (p - 1) * (p - 1) * (p - 1) + c1 * (p - 1) * (p - 1); }
                case Ease.OutBounce:
                    if (p < 1 / 2.75f) return 7.5625f * p * p;
                    if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                    if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                    p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>Stops every tween of the target; with complete, jumps each to its end first.</summary>
        public static void Kill(object targetOrId, bool complete = false)
        {
            // Only a tween whose target is this exact object matches. DOTween also matches a
            // tween's id, but this stub has no way to set one.
            var found = tweens.Where(t => !t.killed && ReferenceEquals(t.target, targetOrId)).ToList();
            foreach (var t in found) { if (complete) t.Complete(); else t.killed = true; }
        }

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var t = new Tweener { target = target, duration = duration };
            t.begin = () => { var start = get(); return p => set(lerp(start, end, p)); };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
                try { t.Update(dt); }
                catch (Exception e) { t.killed = true; World.LogException(e); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void KillAll() { tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        static Color Lerp(Color a, Color b, float p) { return Color.Lerp(a, b, p); }
        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }
        static Color Alpha(Color c, float a) { c.a = a; return c; }

        public static Tweener DOFade(this Graphic g, float endValue, float duration) { return DOTween.To(g, () => g.color.a, a => g.color = Alpha(g.color, a), endValue, duration, Lerp); }
        public static Tweener DOFade(this SpriteRenderer s, float endValue, float duration) { return DOTween.To(s, () => s.color.a, a => s.color = Alpha(s.color, a), endValue, duration, Lerp); }
        public static Tweener DOFade(this AudioSource s, float endValue, float duration) { return DOTween.To(s, () => s.volume, v => s.volume = v, endValue, duration, Lerp); }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) { return DOTween.To(g, () => g.color, c => g.color = c, endValue, duration, Lerp); }
        public static Tweener DOColor(this SpriteRenderer s, Color endValue, float duration) { return DOTween.To(s, () => s.color, c => s.color = c, endValue, duration, Lerp); }
        public static Tweener DOColor(this Camera c, Color endValue, float duration) { return DOTween.To(c, () => c.backgroundColor, v => c.backgroundColor = v, endValue, duration, Lerp); }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return DOTween.To(t, () => t.localScale, v => t.localScale = v, endValue, duration, Vector3.Lerp); }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(Vector3.one * endValue, duration); }
        /// <summary>
        /// This stub ignores snapping; in DOTween, true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return DOTween.To(t, () => t.position, v => t.position = v, endValue, duration, Vector3.Lerp); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) { return DOTween.To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, Vector3.Lerp); }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) { return DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, Vector3.Lerp); }

        /// <summary>Scale swings around its start by punch, vibrato times, fading out to the start.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // This stub ignores elasticity, so the swing is the same for any value; in DOTween, it
            // sets how far the scale goes past its start on the way back.
            var tween = DOTween.To(t, () => t.localScale, v => t.localScale = v, punch, duration,
                (start, p, k) => start + p * (float)(Math.Sin(k * vibrato * Math.PI) * (1 - k)));
            tween.ease = Ease.Linear;
            return tween;
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) { return DOTween.To<Vector3>(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration, Vector3.Lerp); }
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) { return DOTween.To(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration, Lerp); }

        /// <summary>Stops the tweens of this target; with complete, each jumps to its end first.</summary>
        public static void DOKill(this Component target, bool complete = false) { DOTween.Kill(target, complete); }
    }
}
