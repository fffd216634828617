// Stand-in for UnityEngine.UI.Slider (uGUI): the bar's value, kept within its default 0..1 range.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float _value;

        public virtual float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }
    }
}
