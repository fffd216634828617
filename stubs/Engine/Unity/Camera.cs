// Stand-in for UnityEngine (the engine host): Camera (orthographic, looking down +z; screen/viewport/world
// conversions from orthographicSize, the screen's aspect and the camera's position) and Screen (720x1280).
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public float aspect => (float)Screen.width / Screen.height;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main =>
            EngineHost.LiveObjectsInOrder()
                .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                .Select(g => g.GetComponentRaw(typeof(Camera)) as Camera)
                .FirstOrDefault(c => c != null && c.enabled);

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * aspect;

        /// <summary>
        /// These conversions ignore the camera's rotation, orthographic flag and clip planes,
        /// mapping points as for an unrotated orthographic camera looking down +z; Unity applies
        /// the camera's full projection.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * HalfWidth, p.y + (v.y - 0.5f) * 2f * HalfHeight, p.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            return new Vector3((w.x - p.x) / (2f * HalfWidth) + 0.5f, (w.y - p.y) / (2f * HalfHeight) + 0.5f, w.z - p.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
    }

    /// <summary>
    /// A fixed size, unlike Unity, which reports the current window or display size.
    /// </summary>
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }
}
