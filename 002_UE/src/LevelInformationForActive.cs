/*
 * Sets up one stage button on an activity map: the stage number from the key's last part, its
 * stars, a background and scale for cleared, open or locked, and a box icon from the stage's
 * LvlInfo row. Whether an uncleared stage is open depends on the map-wide had-lock value stored
 * under ActiveLevelTools' key for that stage.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每个关卡的信息的改变-----每个主线关卡的界面关卡信息
/// </summary>
public class LevelInformationForActive : LevelInfoManager
{
    public void Init(string level, SelfLvlInfo selfLvlInfo)
    {
        _parentSelfLvlInfo = selfLvlInfo;

        //设置关卡的信息
        _leveTextInImages.ShowText(ActiveLevelTools.GetTheActivePlayLevel(level));
        //获取几颗星
        var numberOfStart = CommonTools.GetTheInfoOfLevel(level);
        RefreshStars(numberOfStart);
        //改变状态
        ChanggeTheBackState(level);
        //获取宝箱的信息
        var lvlInformation = CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == level);
        // A stage with no LvlInfo row gets no box setup.
        if (lvlInformation == null) return;
        _boxInfor = new BoxInformation(lvlInformation);

        //每个关卡与普通关卡相似，用作区分
        _boxImage.transform.localScale = Vector3.one * 0.009f;
        _boxImage.transform.localPosition = new Vector3(0, 0.26f, 0);
        // A drop box not yet taken shows the icon of its first drop; when the row has no star box,
        // that is the final state.
        if (_boxInfor.IsBoxDrop)
        {
            _boxImage.gameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
            _boxBackGameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
            if (_boxInfor.IsBoxDropHadGotten) return;
            CommonTools.SetTheSpriteOfImage(_boxImage, CommonTools.GetImageForBox(_boxInfor.BoxDrops[0]));
            if (!_boxInfor.IsBoxStar) return;
        }
        if (_boxInfor.IsBoxStar)
        {
            _boxImage.gameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
            _boxBackGameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
            if (_boxInfor.IsBoxStarHadGotten) return;
            CommonTools.SetTheSpriteOfImage(_boxImage, CommonTools.GetImageForBox(_boxInfor.BoxStars[0]));
        }
        _boxImage.gameObject.SetActive(false);

    }

    /// <summary>
    /// 动态的关卡之间  的关联
    /// </summary>
    /// <param name="level">当前的操作的关卡</param>
    private void ChanggeTheBackState(string level)
    {//第一个关卡相当于已经解锁
        // Any stars mark the stage as cleared, whatever its lock state.
        if (CommonTools.GetTheInfoOfLevel(level) > 0)
        {
            SetTheClearLevelButtonBack();
            return;
        }
        //获取这个关卡是第几个关卡
        if (Math.Abs(CommonTools.GetTheLevel(level).x - 1) <= 0f)
        {
            // Stage 1 of each map is open whenever it is not cleared.
            SetTheNormalLevelButtonBack();
        }
        else
        {//获取上一个关卡的信息---------那么就需要判断是不是含有锁
            // The stage is open when the stored value reaches it: stored 4 opens stage 4 but not
            // stage 5. This check uses >=, whereas IsTheLevelHadGotTheKey needs a strictly greater
            // value.
            var actionLevel = DataEncryption.Get(ActiveLevelTools.GetKeyForHadUnlockedTheStar(level), -1);

            var open = actionLevel >= CommonTools.GetTheLevel(level).x;
            if (open)
                SetTheNormalLevelButtonBack();
            else
                SetTheLockLevelButton();
        }
    }

    #region 设置界面关卡背景

    public void SetTheClearLevelButtonBack()
    {
        CommonTools.SetTheSpriteOfImage(_levelButtonBack, ResourceManager.SpriteOfHero(ActiveLevelTools.ClearLevelBackName));
        levelOpenNow = true;
        // levelOpenNow was set on the line above, so cleared and normal buttons always get
        // NormalLevelButtonVector3 and locked ones LockLevelButtonVector3; the scale is applied to
        // the parent.
        transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
    }

    public void SetTheNormalLevelButtonBack()
    {
        CommonTools.SetTheSpriteOfImage(_levelButtonBack, ResourceManager.SpriteOfHero(ActiveLevelTools.NormalLevelBackName));
        levelOpenNow = true;
        transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
    }

    public void SetTheLockLevelButton()
    {
        CommonTools.SetTheSpriteOfImage(_levelButtonBack, ResourceManager.SpriteOfHero(ActiveLevelTools.LockLevelBackName));
        levelOpenNow = false;
        transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
    }

    #endregion
}
