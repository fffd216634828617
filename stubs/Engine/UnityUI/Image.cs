// Stand-in for UnityEngine.UI.Image (uGUI): sprite and fill as plain data; SetNativeSize sizes the rect to the sprite.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        public virtual void SetNativeSize()
        {
            if (sprite == null) return;
            RectTransform rt = rectTransform;
            if (rt == null) return;
            Rect r = sprite.rect;
            rt.sizeDelta = new Vector2(r.width, r.height);
        }
    }
}
