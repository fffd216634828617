namespace Assets.Scripts.UI_Scripts.UiTools.UiSource
{
    /// <summary>
    /// 项目自己的输入框: the UI input field that the project's text inputs derive from.
    /// </summary>
    public class InputField : UnityEngine.UI.InputField
    {
    }
}
