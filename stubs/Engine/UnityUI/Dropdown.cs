// Stand-in for UnityEngine.UI.Dropdown (uGUI): the chosen option index as plain data.
namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public int value { get; set; }
    }
}
