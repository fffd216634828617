/*
 * Shows the energy refill offer. On the buy button it either closes at once when energy is already
 * full, or sends the player to buy jewels when fewer than EnegryPrice are held, or spends the
 * jewels, fills energy to the maximum and closes. The stored callback runs only through
 * CloseAndDoAction; the back button drops it.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 体力不足时用宝石补满体力的界面：现在的体力、价格、拥有的宝石，购买和关闭按钮。
/// 买好以后关闭界面再执行回调(比如重新开始关卡)；宝石不够时询问是否去买宝石。
/// </summary>
public class EnegryPurchaseManager : UiToolsManagerBase<EnegryPurchaseManager>
{
    /// <summary>
    /// 补满体力要花的宝石
    /// </summary>
    public const int EnegryPrice = 10;


    /// <summary>
    /// Callback passed to Init. Every close path clears it, so it runs at most once.
    /// </summary>
    private UnityAction _action;

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="action">买好体力后的回调</param>
    public void Init([CanBeNull] UnityAction action)
    {
        _action = action;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CSVDataInfo.Language(83), 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, "体力不足了，要用" + EnegryPrice + "颗宝石把体力补满吗？");
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, EnegryPrice);
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(CommonTools.EnegryIconName));
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        RefreshTheEnegry();
        RefreshTheJewel();
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, PurchaseNow);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, CloseTheUi);
        // The panel is shown only when hidden, so calling Init again while it is open just
        // refreshes the texts and listeners.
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
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CommonTools.Jewel, false);
    }

    private void RefreshTheEnegry()
    {
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CommonTools.Enegry + "/" + CommonTools.MaxEnegryNumber, false);
    }

    private void PurchaseNow()
    {
        // The price is flat whatever the gap. For example, with a maximum of 5 and 2 energy, need
        // is 3, and 10 jewels buy all 3.
        int need = CommonTools.MaxEnegryNumber - CommonTools.Enegry;
        if (need <= 0)
        {
            // 体力已经是满的
            CloseAndDoAction();
            return;
        }
        if (CommonTools.Jewel < EnegryPrice)
        {
            // The panel stays open and the callback is kept, so the player can buy here after
            // topping up jewels; RefreshTheJewel then updates the count.
            CommonTools.PurchseTheJewel();
            return;
        }
        CommonTools.Jewel -= EnegryPrice;
        CommonTools.AddTheCollectionInNum(CommonTools.EnegryInformationKey, need);
        DataEyeStatistics.UseTools("宝石", EnegryPrice, "购买体力");
        // 体力在玩家数据里，宝石单独上传
        PlayerDataUtil.SetCommitDataType(1 | 32);
        RefreshTheEnegry();
        CloseAndDoAction();
    }

    private void CloseAndDoAction()
    {
        var action = _action;
        _action = null;
        _uiTools.CloseTheUi(action);
    }

    private void CloseTheUi()
    {
        _action = null;
        _uiTools.CloseTheUi(null);
    }
}
