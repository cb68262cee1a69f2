// Stand-in for the DOTween plug-in (not rebuilt here): delayed calls, colour tweens and looping
// sequences, played by the engine stand-in's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart }
    public enum Ease { Linear }

    public class Tween
    {
        internal float duration, elapsed;
        internal bool ignoreTimeScale;
        internal int loops = 1;
        internal System.Action<float> apply;
        internal TweenCallback onComplete;

        internal Tween Play() { Engine.tweens.Add(Tick); return this; }

        internal void Tick(float scaled, float unscaled)
        {
            elapsed += ignoreTimeScale ? unscaled : scaled;
            if (elapsed < duration) { Goto(elapsed); return; }
            Goto(duration);
            if (loops < 0) { elapsed -= duration; return; }
            Engine.tweens.Remove(Tick);
            if (onComplete != null) Engine.Call(null, null, null, onComplete);
        }

        internal virtual void Goto(float t) { if (apply != null) apply(duration > 0 ? t / duration : 1); }

        /// <summary>
        /// Only a negative count repeats, without end, and any other count plays once with the loop
        /// type ignored, unlike DOTween, which plays that many loops.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
        /// <summary>
        /// The ease is ignored, so every tween here runs linearly, while DOTween shapes the
        /// progress by the chosen ease.
        /// </summary>
        public Tween SetEase(Ease ease) { return this; }
    }

    public class Sequence : Tween
    {
        List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween t)
        {
            Engine.tweens.Remove(t.Tick);
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Goto(float t)
        {
            float start = 0;
            foreach (Tween part in parts)
            {
                if (t >= start) part.Goto(Mathf.Clamp(t - start, 0, part.duration));
                start += part.duration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return (Sequence)new Sequence().Play(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween { duration = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale }.Play();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Material target, Color endValue, float duration)
        {
            Color? from = null;
            return new Tween
            {
                duration = duration,
                apply = t => { from = from ?? target.color; target.color = Color.Lerp(from.Value, endValue, t); }
            }.Play();
        }
    }
}
