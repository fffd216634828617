// Stand-in for DG.Tweening.ShortcutExtensions46 / ShortcutExtensions43 (DOTween UI and sprite shortcuts): colour and fade tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return ShortcutExtensions.Col(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return ShortcutExtensions.Col(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Fl(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration);
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions.Fl(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration);
        }
    }
}
