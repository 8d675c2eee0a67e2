// Stand-in for DOTween (DG.Tweening): the moves, scales and rotation the scripts call, sequences,
// eases and loops. Tweens advance with the engine's frames; one whose target was destroyed stops
// without its OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InBack, OutBack, OutQuad, OutQuint, OutCirc }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale, killed, started;
        internal TweenCallback onComplete;

        internal abstract bool TargetGone { get; }
        internal abstract void Begin();
        /// <summary>Shows the tween at time t of one loop.</summary>
        internal abstract void Show(float t);

        internal void Advance(float dt)
        {
            if (killed) return;
            if (TargetGone) { killed = true; return; }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops >= 0 && loopsDone + 1 >= loops)
                {
                    Show(Reversed ? 0 : duration);
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
                loopsDone++;
                elapsed -= duration;
                if (duration <= 0) break;
            }
            Show(Reversed ? duration - elapsed : elapsed);
        }

        bool Reversed => loopType == LoopType.Yoyo && loopsDone % 2 == 1;

        internal float Eased(float t)
        {
            float x = duration > 0 ? Math.Clamp(t / duration, 0, 1) : 1;
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InBack: return x * x * ((s + 1) * x - s);
                case Ease.OutBack: x -= 1; return 1 + x * x * ((s + 1) * x + s);
                case Ease.OutQuint: return 1 - MathF.Pow(1 - x, 5);
                case Ease.OutCirc: return MathF.Sqrt(1 - (x - 1) * (x - 1));
                default: return 1 - (1 - x) * (1 - x);
            }
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal bool isFrom;

        internal override bool TargetGone => target == null;
        internal override void Begin() { if (!isFrom) from = getter(); }
        internal override void Show(float t) => setter(Vector3.Lerp(from, to, Eased(t)));
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> parts = new List<(float, Tween)>();

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            parts.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override bool TargetGone => parts.Any(p => p.tween.TargetGone);
        internal override void Begin() { }
        internal override void Show(float t)
        {
            foreach (var (at, part) in parts.Where(p => p.at <= t && !p.tween.killed))
            {
                if (!part.started) { part.started = true; part.Begin(); }
                // A nested tween plays once here whatever SetLoops gave it, unlike DOTween, which
                // keeps a nested tween's finite loops.
                part.Show(Math.Min(t - at, part.duration));
                if (t - at >= part.duration) { part.killed = true; part.onComplete?.Invoke(); }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration) =>
            Add(new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration });

        /// <summary>Called by the engine once a frame.</summary>
        internal static void Update(float dt, float unscaledDt)
        {
            foreach (Tween t in active.ToList()) t.Advance(t.ignoreTimeScale ? unscaledDt : dt);
            active.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in DOTween, true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            DOTween.To(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.To(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            DOTween.To(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue, 0), duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOTween.To(t, () => t.localScale, v => t.localScale = v, Vector3.one * endValue, duration);
        /// <summary>
        /// mode is ignored here and the Euler angles are lerped directly. In DOTween, Fast takes
        /// the shortest way and FastBeyond360 lets the turn pass 360 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        public static Tweener DOScaleX(this tk2dSprite s, float endValue, float duration) =>
            DOTween.To(s, () => s.scale, v => s.scale = new Vector3(v.x, s.scale.y, s.scale.z), new Vector3(endValue, 0, 0), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
        /// <summary>True makes the tween ignore the time scale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Jumps to the given value now and tweens back to where the target was.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.isFrom = true;
            t.from = t.to;
            Vector3 current = t.getter();
            t.setter(t.from);
            t.to = current;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Accepts null, like the real extension.</summary>
        public static void Kill(this Tween t, bool complete)
        {
            // complete is ignored, so the tween stops where it is and its OnComplete never runs.
            // In DOTween, Kill(true) first moves the tween to its end and fires OnComplete.
            if (t != null) t.killed = true;
        }
    }
}
