/*
 * On Start, passes the assigned Text component and the textC string once to
 * CommonTools.SetTheTextString.
 */
using UnityEngine;
using UI = UnityEngine.UI;
/// <summary>
/// 将每个text 转换为可以跳转的文本
/// </summary>
public class SetSelfText : MonoBehaviour
{
    public UI.Text text;
    public string textC;
    private void Start()
    {
        CommonTools.SetTheTextString(text, textC);
    }
}
