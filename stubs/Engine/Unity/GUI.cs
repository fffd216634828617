// Stand-in for UnityEngine (the engine host): IMGUI as called from OnGUI. Nothing is drawn, so no button is ever
// clicked; OnGUI itself is sent each frame (Event.current carries a key that went down in that frame).
namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static bool Button(Texture image, params GUILayoutOption[] options) => false;
    }

    public sealed class GUILayoutOption { }
}
