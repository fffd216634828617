/*
 * Runs the offer that appears when a level's steps or time run out. Init loads the price table
 * once into a static list and picks the row for this level's next purchase. It fills the panel and
 * binds the play button to PurchaseAndContinue and the back button to GiveUpNow. A purchase spends
 * jewels, counts the purchase for the current TaskInfo, closes the panel and then adds steps or
 * seconds and resumes the task. Giving up, or having no row to offer, opens the lose panel, which
 * is created on first use and reused after that.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 失败前的继续游戏界面：用宝石买步数(或时间)接着玩，放弃就打开失败界面。
/// 价格和增加的步数/时间来自 mapInfo/CotinueGameBeforeLose，同一关每多买一次按下一行的价格。
/// </summary>
public class ContinueGameUiManager : UiToolsManagerBase<ContinueGameUiManager>
{
    /// <summary>
    /// 继续游戏的价格表(第几次购买、加几步、加几秒、要几颗宝石...)
    /// </summary>
    private static List<CotinueGameBeforeLose> _continueInfos;

    /// <summary>
    /// The level whose purchases are counted; a different TaskInfo restarts the count.
    /// </summary>
    private TaskInfo _taskInfo;
    /// <summary>
    /// Purchases made in the current level, used to pick the next price row.
    /// </summary>
    private int _purchaseTimes;
    private CotinueGameBeforeLose _infoNow;

    /// <summary>
    /// 步数或时间用完没有完成任务时打开
    /// </summary>
    public void Init(TaskInfo info)
    {
        // A second call while the panel is already open is ignored.
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        // 新的一关重新计算购买次数
        if (_taskInfo != info)
        {
            _taskInfo = info;
            _purchaseTimes = 0;
        }
        if (_continueInfos == null)
        {
            // Loaded on first use and then shared by every instance through the static field.
            _continueInfos = CSVReader.LoadCSV<CotinueGameBeforeLose>("mapInfo/CotinueGameBeforeLose");
        }
        // After one purchase this asks for the row with PurchaseTimes 2.
        _infoNow = GetTheContinueInfo(_purchaseTimes + 1);
        // Null only when the table is missing or empty, so no offer is possible.
        if (_infoNow == null)
        {
            // 没有可以买的：直接失败
            GiveUpNow();
            return;
        }

        CommonTools.CanNotPlayNow();
        // limitType 1 is a step limit and gets TypeStep; any other value gets TypeTime.
        int addNum = info.limitType == 1 ? _infoNow.TypeStep : _infoNow.TypeTime;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CommonTools.GetTheTipsNameCurrentLevel(GameManager.Instance.CurLevelStr), 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, CSVDataInfo.Language(_infoNow.ToolsTipsForSaying));
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, "+" + addNum);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(_infoNow.ToolsTipsForInformation));
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], _infoNow.MoneyNeed, false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[3], CSVDataInfo.Language(35), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[4], CSVDataInfo.Language(36), false);
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(_infoNow.ToolsIconName));
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[1], ResourceManager.SpriteOfHero(_infoNow.ToolsIconNameInformation));
        RefreshTheJewel();

        CommonTools.SetTheButtonListener(_uiTools.PlayButton, PurchaseAndContinue);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, GiveUpNow);
        _uiTools.ShowTheUi(null);
    }

    /// <summary>
    /// 宝石变化时刷新宝石数量
    /// </summary>
    public void RefreshTheJewel()
    {
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CommonTools.Jewel, false);
    }

    /// <summary>
    /// 第 times 次购买用的价格行：有这一行用这一行，买的次数超过表格就用最后一行
    /// </summary>
    [CanBeNull]
    private static CotinueGameBeforeLose GetTheContinueInfo(int times)
    {
        if (_continueInfos == null || _continueInfos.Count == 0)
        {
            return null;
        }
        // Past the end of the table the row with the highest PurchaseTimes is used: with rows 1 to
        // 3, a fifth purchase pays row 3's price.
        var info = _continueInfos.FirstOrDefault(c => c.PurchaseTimes == times);
        return info ?? _continueInfos.OrderBy(c => c.PurchaseTimes).Last();
    }

    /// <summary>
    /// 花宝石加步数/时间，接着玩
    /// </summary>
    private void PurchaseAndContinue()
    {
        int price = _infoNow.MoneyNeed;
        // Short of jewels, the purchase flow opens and this panel stays open with its count
        // unchanged.
        if (CommonTools.Jewel < price)
        {
            // 宝石不够：去买宝石(走支付)，界面留着
            CommonTools.PurchseTheJewel();
            return;
        }
        CommonTools.Jewel -= price;
        DataEyeStatistics.UseTools("宝石", price, "继续游戏");
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeDiamon);
        // Counted only after payment, so the next offer in this level uses the next row.
        _purchaseTimes++;

        // The task is copied to a local so the close callback resumes this task even if _taskInfo
        // changes first.
        var info = _taskInfo;
        int addNum = info.limitType == 1 ? _infoNow.TypeStep : _infoNow.TypeTime;
        _uiTools.CloseTheUi(() =>
        {
            CommonTools.CanPlayNow();
            // 失败时停掉的关卡音乐继续播放
            SoundControl.Instance.SetLVLMusicState(false);
            CommonTools.HumanSound("s_moon_024");
            ShowTheAddEffect(info.limitType, addNum);
            // 加上步数/时间，恢复操作和计时
            info.ChangeLimitNum(addNum);
            info.ContinueTask();
        });
    }

    /// <summary>
    /// 增加步数/时间的文字特效，停一会儿后缩小消失
    /// </summary>
    private static void ShowTheAddEffect(int limitType, int addNum)
    {
        Transform effect = ResourceManager.Instance.GetEffect(limitType == 1 ? "eff_zengjiabushu" : "eff_zengjiashijian");
        GameObject text = CommonTools.CheckText(effect.gameObject, addNum);
        // The number stays for 1 second, shrinks to nothing over 0.5 seconds and is then
        // destroyed.
        text.transform.DOScale(Vector3.zero, 0.5f).SetDelay(1f).OnComplete(() => Destroy(text));
    }

    /// <summary>
    /// 放弃：打开失败界面
    /// </summary>
    private void GiveUpNow()
    {
        DataEyeStatistics.FailLevel(GameManager.Instance.CurLevelStr);
        // Init also calls this before the panel is shown, so the lose panel opens straight away
        // with nothing to close.
        if (!_uiTools.MyGameObject.activeSelf)
        {
            ShowTheLoseUi();
            return;
        }
        _uiTools.CloseTheUi(ShowTheLoseUi);
    }

    private static void ShowTheLoseUi()
    {
        // The lose panel is created once and reused after that.
        if (LoseNotContinueManager.Instance == null)
        {
            var loseUi = ResourceManager.CreateAndSetTheUi<LoseNotContinueManager>(CommonTools.GetTheCanvas().transform, "LoseUIManagerGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            loseUi.gameObject.SetActive(true);
            loseUi.Init();
        }
        else
        {
            LoseNotContinueManager.Instance.Init();
        }
    }
}
