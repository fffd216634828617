/*
 * Shows a title-and-text tip with no confirm action on the shared frame. ShowTheTipOnUi opens it,
 * or only refreshes the texts when it is already open. CloseTheTipOnUi or a tap on BackButton
 * closes it without a callback.
 */
using UnityEngine;

/// <summary>
/// 没有按钮操作的提示(标题+内容)，由 CommonTools.ShowTheTipOnUi / CloseTheTipOnUi 打开和关闭
/// </summary>
public class TipsOnUiManager : UiToolsManagerBase<TipsOnUiManager>
{
    /// <summary>
    /// 显示提示，重复调用只刷新文字
    /// </summary>
    public void ShowTheTipOnUi(string tipsName, string tipsInfor)
    {
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, tipsInfor);
        // 点一下背景也可以关掉
        CommonTools.SetTheButtonListener(_uiTools.BackButton, CloseTheTipOnUi);
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }

    public void CloseTheTipOnUi()
    {
        // Calling close on a closed tip does nothing.
        if (!_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.CloseTheUi(null);
    }
}
