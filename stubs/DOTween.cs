// Plain stand-in for DOTween: tweens move their value over their duration, advanced by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal float duration;
        float elapsed;
        internal bool killed;
        int loops = 1;
        LoopType loopType;
        internal Action<float> apply;
        readonly Component target;

        internal Tween(Component target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            World.tickers.Add(Tick);
        }

        bool Tick()
        {
            if (killed || (target != null && target.gameObject.destroyed)) return false;
            elapsed += Time.deltaTime;
            bool finished = loops >= 0 && elapsed >= duration * loops;
            Evaluate(finished ? duration * loops : elapsed);
            return !finished;
        }

        // Applies the value at a time within the loops: a Yoyo loop runs every other pass backwards.
        internal void Evaluate(float time)
        {
            if (duration <= 0) { apply(1); return; }
            int pass = Math.Min((int)(time / duration), loops < 0 ? int.MaxValue : loops - 1);
            float local = time - pass * duration;
            apply(loopType == LoopType.Yoyo && pass % 2 == 1 ? 1 - local / duration : local / duration);
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        // Each part plays in turn over the sequence's own time.
        internal Sequence() : base(null, 0, null)
        {
            apply = p =>
            {
                float time = p * duration;
                foreach (var part in parts)
                {
                    if (time <= part.duration || part == parts[parts.Count - 1]) { part.Evaluate(time); return; }
                    time -= part.duration;
                }
            };
        }

        public Sequence Append(Tween t)
        {
            t.killed = true;
            parts.Add(t);
            duration += t.duration;
            return this;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOJump(this Transform t, Vector3 end, float power, int jumps, float duration)
        {
            Vector3 start = t.position;
            return new Tween(t, duration, p => t.position = start + (end - start) * p + new Vector3(0, power * (float)Math.Abs(Math.Sin(Math.PI * jumps * p)), 0));
        }

        public static Tween DOAnchorPosY(this RectTransform t, float y, float duration, bool snapping)
        {
            float start = t.anchoredPosition.y;
            return new Tween(t, duration, p => t.anchoredPosition.y = snapping ? (float)Math.Round(start + (y - start) * p) : start + (y - start) * p);
        }

        public static Tween DOScale(this Transform t, float scale, float duration)
        {
            Vector3 start = t.localScale;
            return new Tween(t, duration, p => t.localScale = start + (new Vector3(scale, scale, scale) - start) * p);
        }

        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = t.localScale;
            return new Tween(t, duration, p => t.localScale = start + punch * ((float)Math.Sin(Math.PI * vibrato * p) * (1 - p)));
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 start = t.localEulerAngles;
            return new Tween(t, duration, p => t.localEulerAngles = start + (end - start) * p);
        }
    }
}
