// Stand-in for UnityEngine.EventSystems.BaseEventData / PointerEventData (uGUI): what a pointer event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }
}
