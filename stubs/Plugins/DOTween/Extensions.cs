// Stand-in for DOTween (DG.Tweening): DOTween, DOVirtual, the settings/control extensions and the shortcuts the game calls.
using System;
using System.Collections;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make.To(null, () => getter(), x => setter(x), Make.L, endValue, duration);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make.To(null, () => getter(), x => setter(x), (a, b, k) => (int)Math.Round(a + (b - a) * (double)k), endValue, duration);
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            Make.To(null, () => from, x => onVirtualUpdate(x), Make.L, to, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(1, loops); return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween => t; // nothing is pooled here
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastInsert, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Add(s.duration, callback); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.Add(atPosition, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.isPlaying = false; return t; }

        public static void PlayForward(this Tween t)
        {
            t.backwards = false;
            if (t.active && !t.complete) t.isPlaying = true;
        }

        public static void PlayBackwards(this Tween t)
        {
            t.backwards = true;
            if (t.active && t.elapsed > 0) t.isPlaying = true;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.Rewind();
            t.elapsedDelay = includeDelay ? 0 : t.delay;
            t.backwards = false;
            t.isPlaying = true;
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (!t.active) return;
            t.elapsedDelay = t.delay;
            t.DoGoto(to, false);
            t.isPlaying = andPlay && !t.complete;
            if (t.complete && t.autoKill) t.DoKill(false);
        }

        public static IEnumerator WaitForCompletion(this Tween t)
        {
            while (t.active && !t.complete) yield return null;
        }
    }

    // Builds tweeners: the start value is read when the tween starts (after its delay), then set each frame.
    internal static class Make
    {
        static readonly System.Random rnd = new System.Random();

        internal static float L(float a, float b, float k) => a + (b - a) * k;
        internal static Vector2 L(Vector2 a, Vector2 b, float k) => new Vector2(L(a.x, b.x, k), L(a.y, b.y, k));
        internal static Vector3 L(Vector3 a, Vector3 b, float k) => new Vector3(L(a.x, b.x, k), L(a.y, b.y, k), L(a.z, b.z, k));
        internal static Color L(Color a, Color b, float k) => new Color(L(a.r, b.r, k), L(a.g, b.g, k), L(a.b, b.b, k), L(a.a, b.a, k));

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T end, float duration)
        {
            var tw = new Tweener(target, duration);
            T start = default;
            tw.startup = () => start = get();
            tw.apply = k => set(lerp(start, end, k));
            return tw;
        }

        static float Short(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        internal static Tweener Rotate(Transform tr, bool local, Vector3 end, float duration, RotateMode mode)
        {
            var tw = new Tweener(tr, duration);
            Vector3 s = default, e = default;
            tw.startup = () =>
            {
                s = local ? tr.localEulerAngles : tr.eulerAngles;
                // LocalAxisAdd just adds to the current Euler angles here, while DOTween turns by
                // the given amounts around the object's own axes.
                e = mode == RotateMode.LocalAxisAdd ? s + end : end;
                if (mode == RotateMode.Fast) e = s + new Vector3(Short(e.x - s.x), Short(e.y - s.y), Short(e.z - s.z));
            };
            tw.apply = k =>
            {
                Vector3 v = L(s, e, k);
                if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
            };
            return tw;
        }

        // Decaying oscillation around the start value; elasticity scales the swings past it.
        internal static Tweener Punch(Transform tr, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var tw = new Tweener(tr, duration);
            Vector3 s = default;
            tw.startup = () => s = get();
            tw.apply = k =>
            {
                // Here vibrato counts half swings over the whole tween whatever its duration,
                // while DOTween treats it as vibrations per second.
                float w = MathF.Sin(k * vibrato * MathF.PI);
                if (w < 0) w *= elasticity;
                set(s + punch * (w * (1 - k)));
            };
            return tw;
        }

        // Random offsets (vibrato per second, direction turning by 180 +- randomness degrees), back to the start at the end.
        internal static Tweener Shake(Transform tr, Func<Vector3> get, Action<Vector3> set, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            var tw = new Tweener(tr, duration);
            Vector3 s = default;
            Vector3[] pts = null;
            tw.startup = () =>
            {
                s = get();
                int n = Math.Max(2, (int)(vibrato * duration));
                pts = new Vector3[n + 1];
                double ang = rnd.NextDouble() * 360;
                for (int i = 1; i < n; i++)
                {
                    ang += 180 + (rnd.NextDouble() * 2 - 1) * randomness;
                    float m = strength * (fadeOut ? (float)(n - i) / n : 1);
                    double r = ang * Math.PI / 180;
                    pts[i] = new Vector3((float)Math.Cos(r) * m, (float)Math.Sin(r) * m, 0);
                }
            };
            tw.apply = k =>
            {
                float f = Math.Clamp(k, 0, 1) * (pts.Length - 1);
                int i = Math.Min((int)f, pts.Length - 2);
                set(s + L(pts[i], pts[i + 1], f - i));
            };
            return tw;
        }

        // Types the end text over the start text; with rich text, tags are copied whole and not counted.
        internal static Tweener Text(Text target, string end, float duration, bool richText)
        {
            end ??= "";
            int visible = 0;
            for (int i = 0; i < end.Length; i++, visible++) i = SkipTag(end, i, richText);
            var tw = new Tweener(target, duration);
            string start = "";
            tw.startup = () => start = target.text ?? "";
            tw.apply = k =>
            {
                int n = (int)Math.Round(Math.Clamp(k, 0, 1) * visible), count = 0, i = 0;
                for (; i < end.Length; i++)
                {
                    int j = SkipTag(end, i, richText);
                    if (j == i && count++ == n) break;
                    i = j;
                }
                string s = end.Substring(0, Math.Min(i, end.Length));
                target.text = start.Length > n ? s + start.Substring(n) : s;
            };
            return tw;
        }

        static int SkipTag(string s, int i, bool richText)
        {
            if (!richText || s[i] != '<') return i;
            int close = s.IndexOf('>', i);
            return close < 0 ? i : close;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => TweenManager.Kill(target, complete);

        /// <summary>
        /// The snapping argument is ignored here and in every other shortcut that takes it, while
        /// DOTween rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.position, v => t.position = v, Make.L, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, Make.L, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, Make.L, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.localPosition, v => t.localPosition = v, Make.L, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, Make.L, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make.To(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, Make.L, endValue, duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Make.To(t, () => t.localScale, v => t.localScale = v, Make.L, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Make.To(t, () => t.localScale.x, x => { Vector3 s = t.localScale; s.x = x; t.localScale = s; }, Make.L, endValue, duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Make.To(t, () => t.localScale.y, y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, Make.L, endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Make.Rotate(t, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Make.Rotate(t, true, endValue, duration, mode);

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Make.Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity);
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Make.Punch(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato, elasticity);

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Make.Shake(t, () => t.position, v => t.position = v, duration, strength, vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Make.Shake(t, () => t.localScale, v => t.localScale = v, duration, strength, vibrato, randomness, fadeOut);

        public static Tweener DOFade(this AudioSource a, float endValue, float duration) =>
            Make.To(a, () => a.volume, v => a.volume = v, Make.L, endValue, duration);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            Make.To(g, () => g.alpha, v => g.alpha = v, Make.L, endValue, duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            Make.To(g, () => g.color, c => g.color = c, Make.L, endValue, duration);
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            Make.To(g, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, Make.L, endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Make.To(r, () => r.anchoredPosition, v => r.anchoredPosition = v, Make.L, endValue, duration);
        public static Tweener DOAnchorPosX(this RectTransform r, float endValue, float duration, bool snapping = false) =>
            Make.To(r, () => r.anchoredPosition.x, x => r.anchoredPosition = new Vector2(x, r.anchoredPosition.y), Make.L, endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform r, float endValue, float duration, bool snapping = false) =>
            Make.To(r, () => r.anchoredPosition.y, y => r.anchoredPosition = new Vector2(r.anchoredPosition.x, y), Make.L, endValue, duration);
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Make.To(r, () => r.sizeDelta, v => r.sizeDelta = v, Make.L, endValue, duration);

        public static Tweener DOValue(this Slider s, float endValue, float duration, bool snapping = false) =>
            Make.To(s, () => s.value, v => s.value = v, Make.L, endValue, duration);
        public static Tweener DOText(this Text t, string endValue, float duration, bool richTextEnabled = true) =>
            Make.Text(t, endValue, duration, richTextEnabled);
    }
}
