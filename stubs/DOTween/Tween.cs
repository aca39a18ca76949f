// Stand-in for DOTween (Demigiant, Unity asset): tweens run by a hidden runner on the engine's frame loop, eases, loops, delay, callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear, OutQuad, OutCubic, InOutCubic
    }

    public enum LoopType
    {
        Restart, Yoyo
    }

    public abstract class Tween
    {
        public object target;
        public bool isIndependentUpdate;
        public TweenCallback onComplete;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool playing = true;
        float elapsed;
        float delayDone;
        int completedLoops;
        bool started;

        // Captures the start values and returns the applier of an eased progress 0..1.
        protected abstract Action<float> Setup();
        Action<float> apply;

        internal bool TargetDestroyed
        {
            get { return this.target is UnityEngine.Object o && o == null; }
        }

        // Advances the tween; returns false once it is finished or killed.
        internal bool Advance(float dt)
        {
            if (!this.active)
            {
                return false;
            }
            if (this.TargetDestroyed)
            {
                this.active = false;
                return false;
            }
            if (!this.playing)
            {
                return true;
            }
            if (this.delayDone < this.delay)
            {
                this.delayDone += dt;
                if (this.delayDone < this.delay)
                {
                    return true;
                }
                dt = this.delayDone - this.delay;
            }
            this.Start();
            this.elapsed += dt;
            if (this.duration <= 0f)
            {
                this.Complete();
                return false;
            }
            while (this.elapsed >= this.duration)
            {
                if (this.loops >= 0 && this.completedLoops + 1 >= this.loops)
                {
                    this.Complete();
                    return false;
                }
                this.elapsed -= this.duration;
                this.completedLoops++;
            }
            this.Apply(this.completedLoops, this.elapsed / this.duration);
            return true;
        }

        void Start()
        {
            if (!this.started)
            {
                this.started = true;
                this.apply = this.Setup();
            }
        }

        void Apply(int loop, float t)
        {
            if (this.loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            this.apply(Evaluate(this.ease, t));
        }

        internal void Complete()
        {
            if (!this.active)
            {
                return;
            }
            this.Start();
            int last = this.loops > 0 ? this.loops - 1 : 0;
            this.Apply(last, 1f);
            this.active = false;
            if (this.onComplete != null)
            {
                this.onComplete();
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> setup;

        public Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            TweenRunner.Add(this);
        }

        protected override Action<float> Setup()
        {
            return this.setup();
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return e => setter(from + (endValue - from) * e);
            });
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenRunner.Snapshot())
            {
                if (t.active && Equals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete)
            {
                t.Complete();
            }
            t.active = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.playing;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }
    }

    // The hidden frame-loop driver, created on the first tween and kept across scene loads.
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
        }

        internal static Tween[] Snapshot()
        {
            return tweens.ToArray();
        }

        void Update()
        {
            foreach (var t in Snapshot())
            {
                if (!t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                tweens.Clear();
            }
        }
    }
}
