// Stand-in for DOTween (namespace DG.Tweening), the tweening library: the tween types, their
// settings and callbacks that the project chains. Tweens really run on the engine stand-in's
// frames, driven by TweenRunner.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Easing curves. OutQuad is the library's default; Linear is the one the project sets.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    /// <summary>
    /// A tween of one target. It starts at its first update, not at its creation: the start value
    /// is read and OnStart fires then, so callbacks chained after the creation still fire.
    /// </summary>
    public abstract class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal Ease ease = Ease.OutQuad;
        // Number of runs; -1 repeats for ever.
        internal int loops = 1;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        // Set by DOKill, by the end of the last loop and when the target is gone; the runner then
        // drops the tween.
        internal bool killed;

        private bool started;
        private int completedLoops;
        // Time spent in the current loop.
        private float elapsed;
        private Action<float> apply;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        /// <summary>
        /// Reads the start value from the target and returns the setter that applies an eased
        /// position (0 = start value, 1 = end value).
        /// </summary>
        internal abstract Action<float> Begin();

        internal void Update(float deltaTime)
        {
            // A destroyed target compares equal to null: its tween is dropped without callbacks.
            if (target == null)
            {
                killed = true;
                return;
            }

            if (!started)
            {
                started = true;
                apply = Begin();
                if (onStart != null)
                {
                    onStart();
                }
                if (killed)
                {
                    return;
                }
            }

            bool finished;
            float position;
            if (duration <= 0f)
            {
                // A tween without duration jumps to its end value; endless loops stay there.
                position = 1f;
                finished = loops >= 0;
            }
            else
            {
                elapsed += deltaTime;
                // Restart loops: each finished run that is not the last starts again from the
                // start value, carrying the time left over.
                while (elapsed >= duration && (loops < 0 || completedLoops < loops - 1))
                {
                    elapsed -= duration;
                    completedLoops++;
                }
                finished = elapsed >= duration;
                position = finished ? 1f : elapsed / duration;
            }

            apply(Evaluate(ease, position));
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (killed)
            {
                return;
            }

            if (finished)
            {
                killed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                default:
                    return t * (2f - t);
            }
        }
    }

    /// <summary>
    /// A tween that moves one value of its target from the value it has when the tween starts to
    /// an end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> begin;

        private Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
            : base(target, duration)
        {
            this.begin = begin;
        }

        internal override Action<float> Begin()
        {
            return begin();
        }

        /// <summary>
        /// Creates the tween and hands it to the runner, which updates it from the next frame on.
        /// </summary>
        internal static Tweener Create(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Tweener tweener = new Tweener(target, duration, begin);
            TweenRunner.Add(tweener);
            return tweener;
        }
    }

    /// <summary>
    /// The chainable settings and callbacks. Each returns the tween it was given.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// Runs the tween loops times, each run restarting from the start value; -1 repeats for
        /// ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
