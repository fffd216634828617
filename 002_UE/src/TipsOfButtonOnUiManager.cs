/*
 * Shows a small tip with a sure button and an optional cancel button on the shared frame.
 * ShowTheTipsOfButton stores both callbacks, fills the texts, binds both buttons and opens the
 * panel if it is closed. Each click handler copies its callback, calls CloseTheTipOnUi, which
 * clears both callbacks and closes the panel, and then invokes the copy directly. The callback is
 * not handed to CloseTheUi as it is in the other tips.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 按钮旁边弹出的小提示(技能说明...)：标题、说明、确定按钮和可选的取消按钮，
/// 由 CommonTools.ShowTheTipsOfButton 打开，位置由调用方设置
/// </summary>
public class TipsOfButtonOnUiManager : UiToolsManagerBase<TipsOfButtonOnUiManager>
{
    private UnityAction _cancleAction;

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="tipsName">标题</param>
    /// <param name="tipsInfor">说明</param>
    /// <param name="buttonText">确定按钮上的字</param>
    /// <param name="action">确定</param>
    /// <param name="cancleAction">取消</param>
    /// <param name="isShowCancel">是否显示取消按钮</param>
    public void ShowTheTipsOfButton(string tipsName, string tipsInfor, string buttonText, [CanBeNull] UnityAction action, [CanBeNull] UnityAction cancleAction, bool isShowCancel)
    {
        _sureAction = action;
        _cancleAction = cancleAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, tipsInfor);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(buttonText) ? CSVDataInfo.Language(35) : buttonText, false);
        // The cancel label always uses the default entry 36; only the sure label can be
        // overridden.
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(36), false);
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, OnClickTheCancleButton);
        // Visibility comes only from isShowCancel, so a cancel callback can be stored while its
        // button stays hidden.
        _uiTools.BackButton.gameObject.SetActive(isShowCancel);
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }

    /// <summary>
    /// 只关闭提示，不执行任何回调
    /// </summary>
    public void CloseTheTipOnUi()
    {
        // Clearing the callbacks first means a close from outside drops any pending sure or cancel
        // action.
        _sureAction = null;
        _cancleAction = null;
        // Already closed: there is nothing to hide, and the callbacks are already cleared.
        if (!_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.CloseTheUi(null);
    }

    private void OnClickTheSureButton()
    {
        // 回调里可能再次关闭或打开本提示，所以先取出再清空
        var action = _sureAction;
        CloseTheTipOnUi();
        if (action != null)
        {
            // This runs after CloseTheTipOnUi has returned, so if the callback reopens this tip
            // with new callbacks, they are not wiped.
            action();
        }
    }

    private void OnClickTheCancleButton()
    {
        var action = _cancleAction;
        CloseTheTipOnUi();
        if (action != null)
        {
            action();
        }
    }
}
