// Stand-in for DOTween (DG.Tweening): tweens, sequences and eases, driven by the stand-in engine's player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuint, OutExpo, OutElastic, InBack, OutBack, InOutBack, OutFlash }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        public float easeOvershootOrAmplitude = 1.70158f;
        internal object target;
        internal float delay, elapsedDelay, duration, elapsed, seqStart;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool autoKill = true, independent, isPlaying = true, backwards, active = true, started, playedOnce, complete;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

        protected Tween() => TweenManager.Add(this);

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal int LoopIndex(float full) =>
            duration <= 0 ? 0 : loops >= 0 && full >= FullDuration ? loops - 1 : (int)(full / duration);

        // Time inside the current loop, mirrored on the odd loops of a yoyo.
        internal float Local(float full)
        {
            if (duration <= 0) return 0;
            int i = LoopIndex(full);
            float p = Math.Min(full - i * duration, duration);
            return loopType == LoopType.Yoyo && (i & 1) == 1 ? duration - p : p;
        }

        internal abstract void Startup();
        internal abstract void Render(float prevFull, float full, bool isUpdate);
        internal abstract void RenderStart();

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogException(e); }
        }

        // Moves to a position on the whole timeline (all loops). isUpdate is false for jumps (Goto, Complete, rewinds),
        // which skip OnStart, OnUpdate and a sequence's inner callbacks.
        internal void DoGoto(float to, bool isUpdate)
        {
            if (!active) return;
            if (!started) { started = true; Startup(); if (!active) return; }
            if (isUpdate && !playedOnce) { playedOnce = true; Fire(onStart); if (!active) return; }
            float full = FullDuration;
            to = Math.Max(0, Math.Min(to, full));
            float prev = elapsed;
            bool wasComplete = complete;
            elapsed = to;
            complete = loops >= 0 && to >= full;
            Render(prev, to, isUpdate);
            if (!active) return;
            if (isUpdate) { Fire(onUpdate); if (!active) return; }
            int steps = duration > 0 ? Completed(to) - Completed(prev) : complete && !wasComplete ? 1 : 0;
            for (int i = 0; i < steps && active; i++) Fire(onStepComplete);
            if (active && complete && !wasComplete) Fire(onComplete);
        }

        int Completed(float full) => loops >= 0 && full >= FullDuration ? loops : (int)(full / duration);

        internal void Advance(float dt)
        {
            if (!backwards && elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            DoGoto(elapsed + (backwards ? -dt : dt), true);
            if (!active) return;
            if (complete) { isPlaying = false; if (autoKill) DoKill(false); }
            else if (backwards && elapsed <= 0) isPlaying = false;
        }

        internal void Rewind()
        {
            if (started) RenderStart();
            elapsed = 0;
            complete = false;
        }

        internal void DoKill(bool completeFirst)
        {
            if (!active || parent != null) return;
            if (completeFirst && loops >= 0 && !complete) DoGoto(FullDuration, false);
            Deactivate();
        }

        internal virtual void Deactivate() => active = false;
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal Tweener(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            ease = Ease.OutQuad;
        }

        // A tween whose target was destroyed stops without its callbacks (a nested one is skipped, its sequence goes on).
        bool Gone()
        {
            if (!(target is UnityEngine.Object o) || o != null) return false;
            Deactivate();
            return true;
        }

        internal override void Startup() { if (!Gone()) startup?.Invoke(); }
        internal override void RenderStart() { if (!Gone()) apply(0); }

        internal override void Render(float prevFull, float full, bool isUpdate)
        {
            if (Gone()) return;
            apply(duration > 0 ? Easing.Eval(ease, Local(full) / duration, easeOvershootOrAmplitude) : 1);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, Tween tween, TweenCallback cb)> items = new List<(float, Tween, TweenCallback)>();
        internal float lastInsert, lastRp = -1;

        internal Sequence() => ease = Ease.Linear;

        internal void Add(float at, Tween t)
        {
            t.parent = this;
            at += t.delay;
            t.delay = t.elapsedDelay = 0;
            if (t.loops < 0) t.loops = 1;
            t.autoKill = false;
            t.seqStart = lastInsert = at;
            items.Add((at, t, null));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void Add(float at, TweenCallback cb)
        {
            items.Add((at, null, cb));
            duration = Math.Max(duration, at);
        }

        internal override void Startup() => lastRp = -1;

        internal override void RenderStart()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].tween != null && items[i].tween.started) items[i].tween.Rewind();
            lastRp = -1;
        }

        internal override void Deactivate()
        {
            active = false;
            foreach (var it in items) if (it.tween != null) it.tween.Deactivate();
        }

        internal override void Render(float prevFull, float full, bool isUpdate)
        {
            int pl = LoopIndex(prevFull);
            if (pl != LoopIndex(full))
            {
                bool fwd = full > prevFull, odd = loopType == LoopType.Yoyo && (pl & 1) == 1;
                Cycle(lastRp, fwd != odd ? duration : 0, isUpdate);
                if (!active) return;
                if (loopType == LoopType.Restart)
                {
                    if (fwd) RenderStart();
                    else Cycle(0, duration, false);
                }
            }
            float rp = duration > 0 ? Math.Max(0, Math.Min(duration, Easing.Eval(ease, Local(full) / duration, easeOvershootOrAmplitude) * duration)) : 0;
            Cycle(lastRp, rp, isUpdate);
        }

        // Plays the inner timeline from one time to another: callbacks crossed fire, nested tweens go to their time.
        void Cycle(float from, float to, bool isUpdate)
        {
            lastRp = to;
            if (to >= from)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    var (time, t, cb) = items[i];
                    if (cb != null) { if (isUpdate && time > from && time <= to) Fire(cb); continue; }
                    if (to < time || from > time + t.FullDuration) continue;
                    // An end reached is the tween's full duration: to - time can fall a hair short of it in floats.
                    t.DoGoto(to >= time + t.FullDuration ? t.FullDuration : to - time, isUpdate);
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    var (time, t, cb) = items[i];
                    if (cb != null) { if (isUpdate && time < from && time >= to) Fire(cb); continue; }
                    if (from < time || to > time + t.FullDuration) continue;
                    t.DoGoto(to - time, isUpdate);
                }
            }
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> running = new List<Tween>(), added = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; PlayerLoop.AddHook(Update); }
            added.Add(t);
        }

        // Tweens made during a frame join after this pass, so they first move on the next frame.
        static void Update()
        {
            for (int i = 0, n = running.Count; i < n; i++)
            {
                Tween t = running[i];
                if (!t.active || t.parent != null || !t.isPlaying) continue;
                try { t.Advance(t.independent ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); t.Deactivate(); }
            }
            running.RemoveAll(t => !t.active || t.parent != null);
            foreach (Tween t in added) if (t.active && t.parent == null) running.Add(t);
            added.Clear();
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            var all = new List<Tween>(running);
            all.AddRange(added);
            foreach (Tween t in all)
                if (t.active && t.parent == null && Equals(t.target, target)) { t.DoKill(complete); n++; }
            return n;
        }
    }

    internal static class Easing
    {
        const float PI = (float)Math.PI;

        internal static float Eval(Ease e, float t, float s)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * PI / 2);
                case Ease.OutSine: return MathF.Sin(t * PI / 2);
                case Ease.InOutSine: return -0.5f * (MathF.Cos(PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                // OutFlash is evaluated as OutCubic here, unlike DOTween, whose Flash eases blink
                // back and forth using the overshoot and period values.
                case Ease.OutCubic: case Ease.OutFlash: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f; t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2; return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    const float p = 0.3f;
                    float a = s, sh;
                    if (a < 1) { a = 1; sh = p / 4; } else sh = p / (2 * PI) * MathF.Asin(1 / a);
                    return a * MathF.Pow(2, -10 * t) * MathF.Sin((t - sh) * (2 * PI) / p) + 1;
                default: return t;
            }
        }
    }
}
