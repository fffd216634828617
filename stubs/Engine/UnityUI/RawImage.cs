// Stand-in for UnityEngine.UI.RawImage (uGUI): the shown texture as plain data.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
