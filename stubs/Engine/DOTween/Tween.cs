// Stand-in for DOTween's tween classes (DG.Tweening Tween/Tweener/TweenerCore): a tween moves its value over the engine's frames.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;                // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool isIndependentUpdate;     // true: unscaled time (SetUpdate(true))
        internal bool autoKill = true;
        internal bool isSpeedBased;            // duration holds units per second until the start value is known
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal bool active = true;           // false once killed
        internal bool isPlaying = true;        // tweens play as soon as they are made
        internal bool isComplete;
        private bool _started;
        private float _delayElapsed;
        private float _position;               // time inside the current loop
        private int _completedLoops;

        protected Tween()
        {
            TweenManager.Add(this);
        }

        // Reads the start value; returns the distance to cover (for speed-based tweens).
        internal abstract float Startup();

        // Sets the value for eased progress e (0 = start, 1 = end).
        internal abstract void Apply(float e);

        internal bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;   // a destroyed engine object compares equal to null
        }

        internal void Step(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (TargetGone()) { Kill(false); return; }

            if (_delayElapsed < delay)
            {
                _delayElapsed += dt;
                if (_delayElapsed < delay) return;
                dt = _delayElapsed - delay;
            }
            if (!_started) Start();
            if (!active) return;

            if (duration <= 0f)
            {
                if (loops == -1) { Apply(Eased(1f, 0)); return; }
                Finish();
                return;
            }

            _position += dt;
            const float eps = 1e-4f;
            while (_position >= duration - eps)
            {
                if (loops != -1 && _completedLoops + 1 >= loops) { Finish(); return; }
                _completedLoops++;
                _position = System.Math.Max(0f, _position - duration);
            }
            Apply(Eased(_position / duration, _completedLoops));
        }

        private void Start()
        {
            _started = true;
            float distance = Startup();
            if (isSpeedBased) duration = duration > 0f ? distance / duration : 0f;
            if (onStart != null) onStart();
        }

        private float Eased(float t, int loopIndex)
        {
            bool back = loopType == LoopType.Yoyo && loopIndex % 2 == 1;
            return EaseCurve.Evaluate(easeType, back ? 1f - t : t);
        }

        // Goes to the end value of the last loop, fires OnComplete, and dies unless SetAutoKill(false).
        private void Finish()
        {
            int last = loops == -1 ? 0 : System.Math.Max(1, loops) - 1;
            _completedLoops = last + 1;
            Apply(Eased(1f, last));
            isComplete = true;
            isPlaying = false;
            if (onComplete != null) onComplete();
            if (autoKill) Kill(false);
        }

        internal void DoComplete()
        {
            if (!active || isComplete || loops == -1) return;
            if (TargetGone()) { Kill(false); return; }
            if (!_started) Start();
            if (active) Finish();
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete) DoComplete();
            active = false;
            isPlaying = false;
            TweenManager.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 endValue;
        internal T1 startValue;
        internal System.Func<T1, T2, float, T1> evaluate;   // start, end, eased progress -> value
        internal System.Func<T1, T2, float> measure;        // start, end -> distance (speed-based)

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            System.Func<T1, T2, float, T1> evaluate, System.Func<T1, T2, float> measure)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.evaluate = evaluate;
            this.measure = measure;
        }

        internal override float Startup()
        {
            startValue = getter();
            return measure != null ? measure(startValue, endValue) : 0f;
        }

        internal override void Apply(float e)
        {
            setter(evaluate(startValue, endValue, e));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// This stub's PathOptions is empty, while DOTween's carries the path's settings, such as its
    /// mode and orientation.
    /// </summary>
    public struct PathOptions
    {
    }

    // Options of the plain value tweens.
    public struct NoOptions
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>The waypoints of a DOPath tween, walked at constant speed from the start position.</summary>
    public class Path
    {
        internal readonly Vector3[] wps;
        internal readonly PathType type;

        internal Path(PathType type, Vector3[] waypoints)
        {
            this.type = type;
            wps = waypoints != null ? (Vector3[])waypoints.Clone() : new Vector3[0];
        }

        // Straight segments between the points (a CatmullRom path is walked the same way).
        internal Vector3 Evaluate(Vector3 start, float t)
        {
            // DOTween bends a CatmullRom path into a smooth curve through the waypoints; this stub
            // moves along straight lines between them whatever the type.
            if (wps.Length == 0) return start;
            float total = 0f;
            Vector3 prev = start;
            foreach (Vector3 p in wps) { total += Vector3.Distance(prev, p); prev = p; }
            if (total <= 0f) return t <= 0f ? start : wps[wps.Length - 1];
            float want = t * total;
            prev = start;
            foreach (Vector3 p in wps)
            {
                float len = Vector3.Distance(prev, p);
                if (want <= len && len > 0f) return prev + (p - prev) * (want / len);
                want -= len;
                prev = p;
            }
            Vector3 a = wps.Length > 1 ? wps[wps.Length - 2] : start;
            Vector3 b = wps[wps.Length - 1];
            float last = Vector3.Distance(a, b);
            return last > 0f ? b + (b - a) * (want / last) : b;
        }

        internal float Length(Vector3 start)
        {
            float total = 0f;
            Vector3 prev = start;
            foreach (Vector3 p in wps) { total += Vector3.Distance(prev, p); prev = p; }
            return total;
        }
    }
}
