// Stand-in for UnityEngine.Canvas / RenderMode (UI root): render mode and sorting as plain data.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public float planeDistance { get; set; } = 100f;
    }
}
