// Stand-in for the DOTween plug-in (DG.Tweening): float tweens and delayed calls run on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T pNewValue);

    /// <summary>
    /// A running tween: each frame it moves on by the frame's time until its duration is spent.
    /// </summary>
    public abstract class Tween
    {
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal TweenCallback onUpdate;
        protected readonly float duration;
        protected float elapsed;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTweenComponent.Add(this);
        }

        internal void Step(float deltaTime)
        {
            if (!active)
            {
                return;
            }
            elapsed = Math.Min(elapsed + deltaTime, duration);
            bool done = elapsed >= duration;
            active = !done;
            Apply(done);
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        protected abstract void Apply(bool done);
    }

    /// <summary>
    /// Moves a float linearly from its start to its end value, ending exactly on the end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly DOSetter<float> setter;
        private readonly float startValue;
        private readonly float endValue;

        internal Tweener(DOSetter<float> setter, float startValue, float endValue, float duration) : base(duration)
        {
            this.setter = setter;
            this.startValue = startValue;
            this.endValue = endValue;
        }

        protected override void Apply(bool done)
        {
            setter(done ? endValue : startValue + (endValue - startValue) * elapsed / duration);
        }
    }

    /// <summary>
    /// Calls back once its delay has passed.
    /// </summary>
    internal class DelayedCallTween : Tween
    {
        private readonly TweenCallback callback;

        internal DelayedCallTween(float delay, TweenCallback callback) : base(delay)
        {
            this.callback = callback;
        }

        protected override void Apply(bool done)
        {
            if (done && callback != null)
            {
                callback();
            }
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(setter, startValue, endValue, duration);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new DelayedCallTween(delay, callback) { isIndependentUpdate = ignoreTimeScale };
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// True runs the tween on unscaled time, so it goes on while Time.timeScale is 0.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween; with complete, first jumps it to its end. A null tween is ignored.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete)
            {
                t.Step(float.MaxValue);
            }
            t.active = false;
        }
    }

    /// <summary>
    /// Ticks the live tweens each frame, on the "[DOTween]" object made on first use and kept across scenes.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenComponent>();
            }
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            _tweens.RemoveAll(tween => !tween.active);
        }
    }
}
