// Stand-in for UnityEngine.UI.Selectable and ColorBlock (uGUI): the interactable flag and the tint colours as plain data.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; }

        public virtual bool IsInteractable()
        {
            return interactable;
        }

        // What uGUI checks before it reacts to a pointer: enabled, in an active hierarchy, interactable.
        protected bool IsActiveAndInteractable()
        {
            return enabled && gameObject.activeInHierarchy && IsInteractable();
        }
    }
}
