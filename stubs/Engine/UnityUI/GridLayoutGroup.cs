// Stand-in for UnityEngine.UI.GridLayoutGroup (uGUI): cell size and column count as plain data (no layout pass).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public int constraintCount { get; set; } = 2;
    }
}
