// Stand-in for DG.Tweening.DOTween (DOTween): the generic To tweens (float and int).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, NoOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, NoOptions>(null, getter, setter, endValue, duration,
                (a, b, e) => a + (b - a) * e, (a, b) => System.Math.Abs(b - a));
        }

        // Whole-number values (an int getter and end value pick this one).
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int, int, NoOptions>(null, getter, setter, endValue, duration,
                (a, b, e) => (int)System.Math.Round(a + (b - a) * e), (a, b) => System.Math.Abs(b - a));
        }
    }
}
