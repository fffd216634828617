// Stand-in for UnityEngine.ICanvasRaycastFilter (UI raycasts): an object (or parent) answering false lets PointerInput clicks pass through.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
