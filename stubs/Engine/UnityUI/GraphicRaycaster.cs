// Stand-in for UnityEngine.UI.GraphicRaycaster (uGUI): while disabled, PointerInput clicks under its canvas land nowhere.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
