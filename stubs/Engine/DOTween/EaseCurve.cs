// Stand-in for DOTween's ease functions (DG.Tweening): the usual In/Out/InOut power, sine, expo, circ and back curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A family not matched below, such as Elastic or Bounce, moves linearly in this stub, whereas
    /// DOTween gives those eases their own curves.
    /// </summary>
    internal static class EaseCurve
    {
        // t in 0..1 -> eased 0..1 (Back overshoots outside that range).
        public static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Linear) return t;
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            string name = ease.ToString();
            if (name.StartsWith("InOut", StringComparison.Ordinal))
            {
                string f = name.Substring(5);
                return t < 0.5f ? In(f, t * 2f) * 0.5f : 1f - In(f, 2f - t * 2f) * 0.5f;
            }
            if (name.StartsWith("Out", StringComparison.Ordinal)) return 1f - In(name.Substring(3), 1f - t);
            return In(name.Substring(2), t);
        }

        private static float In(string family, float t)
        {
            switch (family)
            {
                case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
                case "Quad": return t * t;
                case "Cubic": return t * t * t;
                case "Quart": return t * t * t * t;
                case "Quint": return t * t * t * t * t;
                case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case "Circ": return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case "Back":
                    const float s = 1.70158f;
                    return t * t * ((s + 1f) * t - s);
                default: return t;
            }
        }
    }
}
