// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): Transform and Material shortcuts, each a tween on that target.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
        }

        internal static Color Lerp(Color a, Color b, float e)
        {
            return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
        }

        private static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)System.Math.Round(v.x), (float)System.Math.Round(v.y), (float)System.Math.Round(v.z));
        }

        internal static TweenerCore<Vector3, Vector3, NoOptions> V3(object target, DOGetter<Vector3> get, DOSetter<Vector3> set,
            Vector3 end, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3, Vector3, NoOptions>(target, get, set, end, duration,
                (a, b, e) => snapping ? Snap(Lerp(a, b, e)) : Lerp(a, b, e), (a, b) => Vector3.Distance(a, b));
        }

        internal static TweenerCore<Color, Color, NoOptions> Col(object target, DOGetter<Color> get, DOSetter<Color> set,
            Color end, float duration)
        {
            return new TweenerCore<Color, Color, NoOptions>(target, get, set, end, duration,
                (a, b, e) => Lerp(a, b, e), null);
        }

        internal static TweenerCore<float, float, NoOptions> Fl(object target, DOGetter<float> get, DOSetter<float> set,
            float end, float duration, bool snapping = false)
        {
            return new TweenerCore<float, float, NoOptions>(target, get, set, end, duration,
                (a, b, e) => snapping ? (float)System.Math.Round(a + (b - a) * e) : a + (b - a) * e, (a, b) => System.Math.Abs(b - a));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Fl(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Fl(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(x, s.y, s.z);
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        // Euler angles: Fast turns the short way (each axis within 180 degrees), the *AxisAdd modes add the value to the start.
        private static Tweener Rotation(Transform target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 endValue,
            float duration, RotateMode mode)
        {
            return new TweenerCore<Vector3, Vector3, NoOptions>(target, get, set, endValue, duration, (a, b, e) =>
            {
                Vector3 delta;
                // The AxisAdd modes add b straight to the Euler angles here, whereas DOTween turns
                // the object by that amount about the world or local axes.
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) delta = b;
                else if (mode == RotateMode.Fast)
                    delta = new Vector3(DeltaAngle(a.x, b.x), DeltaAngle(a.y, b.y), DeltaAngle(a.z, b.z));
                else delta = b - a;
                return a + delta * e;
            }, (a, b) => Vector3.Distance(Vector3.zero, b));
        }

        // b - a wrapped into -180..180.
        private static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // Shakes the local rotation around where it was, fading out, and ends back there.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            var t = new TweenerCore<Vector3, Vector3, NoOptions>(target, () => target.localEulerAngles,
                v => target.localEulerAngles = v, strength, duration, (a, b, e) =>
                {
                    if (e >= 1f) return a;
                    float fade = fadeOut ? 1f - e : 1f;
                    // The randomness argument is ignored here: each axis follows a fixed sine wave
                    // with its own phase, where DOTween shakes in random directions.
                    float w = 2f * (float)System.Math.PI * vibrato * e;
                    return a + new Vector3(b.x * (float)System.Math.Sin(w), b.y * (float)System.Math.Sin(w + 2.1f), b.z * (float)System.Math.Sin(w + 4.2f)) * fade;
                }, null);
            t.easeType = Ease.Linear;
            return t;
        }

        // From the current position through the waypoints (straight segments, constant speed).
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode, resolution and gizmoColor are not used here; in DOTween, resolution sets
            // how finely curved paths are sampled, and gizmoColor only colours the editor gizmo.
            return new TweenerCore<Vector3, Path, PathOptions>(target, () => target.position, v => target.position = v,
                new Path(pathType, path), duration, (a, p, e) => p.Evaluate(a, e), (a, p) => p.Length(a));
        }

        // Kills the tweens made on this target (completing them first when asked); returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            var list = TweenManager.TweensOf(target);
            foreach (Tween t in list) t.Kill(complete);
            return list.Count;
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Col(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
