/*
 * Shows a message-only popup on the shared frame. Init fills the title and body, labels the single
 * button with the default sure text, binds both PlayButton and BackButton to a close with no
 * callback, and opens the panel only if it is closed.
 */
using UnityEngine;

/// <summary>
/// 没有确定回调的提示：标题、内容和一个关闭按钮
/// </summary>
public class TipsNoAction : UiToolsManagerBase<TipsNoAction>
{
    public void Init(string tipsName, string description)
    {
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        // Both buttons close without a callback, so no state is kept between Init and the click.
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, CloseTheUi);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, CloseTheUi);
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }

    private void CloseTheUi()
    {
        _uiTools.CloseTheUi(null);
    }
}
