/*
 * Shows a confirm/cancel dialog on the shared frame. Init stores both callbacks, fills the texts,
 * binds PlayButton and BackButton, decides whether BackButton is visible and opens the panel if it
 * is closed. Each click handler takes its own callback, clears both fields and passes the callback
 * to CloseTheUi, so it runs after the panel closes.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 确定/取消的提示框：确定执行 sureAction，取消执行 cancleAction，都是关闭界面之后执行。
/// 取消的文字和回调都没有时只显示确定按钮(强制更新之类)
/// </summary>
public class TipsForSureAndCancleAction : UiToolsManagerBase<TipsForSureAndCancleAction>
{
    /// <summary>
    /// Pending cancel callback, paired with the inherited _sureAction and always cleared together
    /// with it.
    /// </summary>
    private UnityAction _cancleAction;

    public void Init(string tipsName, string description, string sureText, string cancleText, [CanBeNull] UnityAction sureAction, [CanBeNull] UnityAction cancleAction)
    {
        _sureAction = sureAction;
        _cancleAction = cancleAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        // 没给文字的按钮用默认的"确定"/"取消"
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText, false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], string.IsNullOrEmpty(cancleText) ? CSVDataInfo.Language(36) : cancleText, false);
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, OnClickTheCancleButton);
        // Example: an empty cancleText with a null cancleAction hides the cancel button; either a
        // text or an action is enough to show it.
        _uiTools.BackButton.gameObject.SetActive(!string.IsNullOrEmpty(cancleText) || cancleAction != null);
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }

    /// <summary>
    /// Inside this class the name resolves to this private method, so Init binds it rather than the
    /// base version; unlike the base, it also drops the cancel callback.
    /// </summary>
    private void OnClickTheSureButton()
    {
        var action = _sureAction;
        // Both fields are cleared before closing, so a second click while the panel closes passes
        // null instead of repeating a callback.
        _sureAction = null;
        _cancleAction = null;
        _uiTools.CloseTheUi(action);
    }

    private void OnClickTheCancleButton()
    {
        var action = _cancleAction;
        _sureAction = null;
        _cancleAction = null;
        _uiTools.CloseTheUi(action);
    }
}
