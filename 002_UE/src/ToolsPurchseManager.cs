/*
 * Sells one tool for gems. Init remembers the tool type and callback, fills the name, description,
 * price and icon from the purchase table, shows the gem and stock counts and binds buy and close.
 * PurchaseNow checks the balance, deducts the price, adds one to stock when the tool has a stock
 * slot, records statistics, marks items and gems for upload and opens ToolsPurchaseShowGetUi with
 * the same callback, creating that panel when no instance exists. This panel stays open after a
 * purchase; the back button hands control to the callback, or closes the panel itself when there
 * is none.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 用宝石购买道具的界面：道具图标、名字、说明、价格、拥有的数量和宝石。
/// 购买成功后显示获得界面，再执行回调；关闭按钮也执行回调(调用方用 OnlyCloseTheUi 关掉本界面)。
/// 宝石不够时询问是否去买宝石。
/// </summary>
public class ToolsPurchseManager : UiToolsManagerBase<ToolsPurchseManager>
{
    /// <summary>
    /// Set by Init and read by PurchaseNow and RefreshTheNums, so Init must run before the buttons
    /// are used.
    /// </summary>
    private PropsType _propsType;
    private UnityAction _action;

    /// <summary>
    /// 打开购买界面
    /// </summary>
    /// <param name="propsType">要买的道具</param>
    /// <param name="action">买完或者关闭时的回调</param>
    public void Init(PropsType propsType, [CanBeNull] UnityAction action)
    {
        _propsType = propsType;
        _action = action;
        ToolsPurchaseInfo info = CSVDataInfo.ToolsPurchaseInfo[(int)propsType];
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CSVDataInfo.Language(info.ToolsNameLanguageIndex), 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, CSVDataInfo.Language(info.ToolsDescriptionIndex));
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, info.ToolsPriceNow);
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(info.ToolsIcon));
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        // Shows the current gem balance and stock before any purchase.
        RefreshTheNums();
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, PurchaseNow);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, CloseAndBack);
        if (!_uiTools.MyGameObject.activeSelf)
        {
            _uiTools.ShowTheUi(null);
        }
    }

    /// <summary>
    /// 只关闭界面，关闭后执行 action
    /// </summary>
    public void OnlyCloseTheUi([CanBeNull] UnityAction action)
    {
        _uiTools.CloseTheUi(action);
    }

    /// <summary>
    /// 宝石变化时刷新宝石数量
    /// </summary>
    public void RefreshTheJewel()
    {
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CommonTools.Jewel, false);
    }

    private void RefreshTheNums()
    {
        RefreshTheJewel();
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], "x" + CommonTools.GetTheToolsNumInformation(_propsType), false);
    }

    private void PurchaseNow()
    {
        ToolsPurchaseInfo info = CSVDataInfo.ToolsPurchaseInfo[(int)_propsType];
        int price = info.ToolsPriceNow;
        // The price is read again from the table at click time rather than taken from the shown
        // text.
        if (CommonTools.Jewel < price)
        {
            // 宝石不够：去买宝石(走支付)
            CommonTools.PurchseTheJewel();
            return;
        }
        // Example: 100 gems at price 30 leaves 70; a price equal to the balance is allowed and
        // leaves 0.
        CommonTools.Jewel -= price;
        // 没有库存格子的道具不记数量，买下的由 PropsManager 直接选中
        if ((int)_propsType < CommonTools.ToolsNum.Count)
        {
            // Adds exactly one, matching the quantity 1 passed to the result panel below.
            CommonTools.SetTheToolsNumInformation(_propsType, CommonTools.GetTheToolsNumInformation(_propsType) + 1);
        }
        DataEyeStatistics.UseTools("宝石", price, "购买道具");
        DataEyeStatistics.getTools(CSVDataInfo.Language(info.ToolsNameLanguageIndex), 1, "宝石购买");
        // 道具和宝石都要上传
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItem | DatTypeNeed.DataTypeDiamon);
        // Updates the gem and stock texts here, so this panel shows the new values behind the
        // result panel.
        RefreshTheNums();

        // _action is not cleared here, so the same callback goes to the result panel and is still
        // held for the back button.
        var action = _action;
        if (ToolsPurchaseShowGetUi.Instance == null)
        {
            // No result panel exists yet, so the prefab is created under the canvas and Init is
            // called on the returned component.
            var getUi = ResourceManager.CreateAndSetTheUi<ToolsPurchaseShowGetUi>(CommonTools.GetTheCanvas().transform, "PurchseToolsShowGetUIManagerGameObject");
            getUi.Init(_propsType, 1, action);
        }
        else
        {
            ToolsPurchaseShowGetUi.Instance.Init(_propsType, 1, action);
        }
    }

    private void CloseAndBack()
    {
        if (_action != null)
        {
            // 回调里由调用方关闭本界面并回到原来的界面
            _action();
            return;
        }
        // Without a callback, the panel closes itself.
        OnlyCloseTheUi(null);
    }
}
