// Stand-in for UnityEngine.UI.Text (uGUI): the label's string and font settings as plain data.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
    }
}
