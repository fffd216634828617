// Stand-in for UnityEngine.UI.InputField (uGUI): the typed text as plain data (the player "types" by setting text).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }
}
