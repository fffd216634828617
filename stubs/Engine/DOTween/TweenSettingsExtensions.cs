// Stand-in for DG.Tweening.TweenSettingsExtensions / TweenExtensions (DOTween): the chained settings and controls the game calls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return t;
            t.SetLoops(loops);
            t.loopType = loopType;
            return t;
        }

        // true: the tween runs on unscaled time, so it moves while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            if (t != null) t.autoKill = true;
            return t;
        }

        // The duration given at creation becomes a speed (units per second).
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            if (t != null) t.isSpeedBased = true;
            return t;
        }

        // Takes the other tween's settings: ease, delay, loops, update mode, auto kill, speed basis and callbacks.
        public static T SetAs<T>(this T t, Tween asTween) where T : Tween
        {
            if (t == null || asTween == null) return t;
            t.easeType = asTween.easeType;
            t.delay = asTween.delay;
            t.loops = asTween.loops;
            t.loopType = asTween.loopType;
            t.isIndependentUpdate = asTween.isIndependentUpdate;
            t.autoKill = asTween.autoKill;
            t.isSpeedBased = asTween.isSpeedBased;
            t.onStart = asTween.onStart;
            t.onComplete = asTween.onComplete;
            return t;
        }

        // Called once, when the tween starts moving (after its delay).
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Jumps to the end value and fires OnComplete (nothing for infinite loops or a dead tween).
        public static void Complete(this Tween t)
        {
            if (t != null) t.DoComplete();
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isComplete) t.isPlaying = true;
            return t;
        }
    }
}
