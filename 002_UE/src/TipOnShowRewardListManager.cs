/*
 * Shows a reward-list tip through the shared _uiTools panel. ShowTheTipOnUi sets the title, the
 * description and the button label, points both the back and play buttons at closing, and shows
 * the panel only if it is hidden. CloseTheTipOnUi hides the panel only when it is visible, so
 * repeated calls do nothing.
 */
using UnityEngine;

/// <summary>
/// 奖励列表的提示：标题、说明和一个放奖励的格子(由 CommonTools.ShowInitTheRewardList 的回调填写)，
/// 关闭按钮关掉界面
/// </summary>
public class TipOnShowRewardListManager : UiToolsManagerBase<TipOnShowRewardListManager>
{
    public void ShowTheTipOnUi(string tipsName, string tipsInfor)
    {
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, tipsInfor);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, CloseTheTipOnUi);
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, CloseTheTipOnUi);
        // When the panel is already open, the texts are still updated but it is not shown again.
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }

    public void CloseTheTipOnUi()
    {
        if (!_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.CloseTheUi(null);
    }
}
