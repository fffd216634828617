// Stand-in for UnityEngine.UI.InputField (uGUI): the typed text as plain data. A click gives the field the
// focus (one field at a time, as the EventSystem's selection); while focused it takes the keys the player
// presses each frame: letters, digits and space are added, Backspace takes the last one off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        private static InputField s_focused;
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public bool isFocused
        {
            get { return s_focused == this && IsActiveAndInteractable(); }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActiveAndInteractable()) s_focused = this;
        }

        private void Update()
        {
            if (!isFocused) return;
            if (Input.GetKeyDown(KeyCode.Backspace) && _text.Length > 0) _text = _text.Substring(0, _text.Length - 1);
            if (Input.GetKeyDown(KeyCode.Space)) _text += " ";
            for (KeyCode k = KeyCode.Alpha0; k <= KeyCode.Alpha9; k++)
                if (Input.GetKeyDown(k)) _text += (char)('0' + (k - KeyCode.Alpha0));
            for (KeyCode k = KeyCode.A; k <= KeyCode.Z; k++)
                if (Input.GetKeyDown(k)) _text += (char)('a' + (k - KeyCode.A));
        }
    }
}
