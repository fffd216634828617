/*
 * Shows the result of buying a tool with gems. Init reads the tool's row from
 * CSVDataInfo.ToolsPurchaseInfo by the enum value, shows its name and icon, the amount gained, the
 * current stock and the gem count, and opens the panel if it is closed. The sure button hands the
 * stored callback to CloseTheUi, so it runs after the panel closes.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 用宝石买到道具后的获得界面：道具图标、名字、获得数量、现在的数量和剩余宝石，确定后关闭再执行回调
/// </summary>
public class ToolsPurchaseShowGetUi : UiToolsManagerBase<ToolsPurchaseShowGetUi>
{
    private UnityAction _action;

    /// <summary>
    /// 显示买到的道具
    /// </summary>
    public void Init(PropsType propsType, int getNum, [CanBeNull] UnityAction action)
    {
        _action = action;
        // PropsType's int value indexes the purchase table directly.
        ToolsPurchaseInfo info = CSVDataInfo.ToolsPurchaseInfo[(int)propsType];
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CSVDataInfo.Language(info.ToolsNameLanguageIndex), 25);
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, "+" + getNum);
        // Stock is read when Init runs, so it must already be updated, as
        // ToolsPurchseManager.PurchaseNow does before calling.
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, "x" + CommonTools.GetTheToolsNumInformation(propsType));
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(info.ToolsIcon));
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        RefreshTheJewel();
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, CloseTheUi);
        if (!_uiTools.MyGameObject.activeSelf)
        {
            _uiTools.ShowTheUi(null);
        }
    }

    /// <summary>
    /// 宝石变化时刷新宝石数量
    /// </summary>
    public void RefreshTheJewel()
    {
        // Only rewrites the gem text, so outside code can call it while the panel is open.
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CommonTools.Jewel, false);
    }

    private void CloseTheUi()
    {
        // The field is cleared before closing, so a repeated click passes null.
        var action = _action;
        _action = null;
        _uiTools.CloseTheUi(action);
    }
}
