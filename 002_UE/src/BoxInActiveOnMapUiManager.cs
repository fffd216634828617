/*
 * Drives the on-map gift box widget for an activity from one row of the gift config. It sets the
 * icon, works out whether the box can be taken and toggles the tap-me and lock visuals. The first
 * time the box is available it plays a sound and records an opened flag, so that happens only
 * once. Init runs on setup, and OpenTheBoxAfterAnyLevel repeats the check later but can only
 * switch the box to available.
 */
using UnityEngine;

/// <summary>
/// box的提示信息奖励的启示界面
/// </summary>
public class BoxInActiveOnMapUiManager : BoxOnMapUiManager
{
    //活动的物品使用的key
    private string _keyForHadUnlock;

    /// <summary>
    /// box的初始化
    /// </summary>
    public void Init(int index,string boxkey)
    {
        _boxIndex = index;
        _keyForGet = boxkey;

        origionVector3 = transform.localScale;
        _lockLevel = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].GiftLockLevel;
        _boxType = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].GiftType;
        //设置图标
        CommonTools.SetTheSpriteOfImage(_boxRenderer, CommonTools.GetImageForGiftOnMapBox(_boxType.Split('_')[0]));

        var keyLockName = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].LockInactive;
        // The unlock key is built from the lock name alone, with spaces removed, so it is the
        // map-wide had-lock key that the stage lock checks also read.
        _keyForHadUnlock = ActiveLevelTools.GetKeyForHadUnlockedTheStar(null,ActiveLevelTools.IsStringContSpace(keyLockName));

        var playedLevel = DataEncryption.Get(_keyForHadUnlock, -1);

        // The box is available only when the lock stage's level info is positive and the stored
        // unlock value exceeds that stage: stored 4 with lock stage 3 allows it, stored 3 does
        // not, and an unset value reads as -1.
        var nowlevel = CommonTools.GetTheLevel(_lockLevel);

        //当前能否获取这个箱子

        _isCanGet = CommonTools.GetTheInfoOfLevel(_lockLevel) > 0 && playedLevel > nowlevel.x;

        //点我按钮------显示状态
        _tapMeAni.SetActive(_isCanGet);
        _lockObj.SetActive(!_isCanGet);

        if (!_isCanGet)
        {//如果当前的关卡就是奖励降低开启的关卡，那么设置成为
            // A locked box on the last played stage is placed in
            // RoleIconInMapManagerForTheActive.BoxLock[0]; OpenTheBoxAfterAnyLevel clears that
            // slot after opening.
            if(_lockLevel == CommonTools.GetLastLevel())
                RoleIconInMapManagerForTheActive.BoxLock[0] = this;
            return;
        }

        var openkey = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].KeyForGiftHadOpened;
        _isHadOpenTheBox = DataEncryption.Get<int>(openkey) == 1;
        if (_isHadOpenTheBox) return;

        //队列中排队------ 对已经解锁的箱子播放打开箱子的动作
        SoundControl.Instance.PlaySound("SM01_038_SE", SoundControl.BaseSoundVolumeNum);

        // The opened flag is set after the sound, so later calls skip the sound for this box.
        DataEncryption.Set(openkey, 1);
    }

    public void OpenTheBoxAfterAnyLevel()
    {
        // Init normally fills this key; it is rebuilt here in case this method runs first.
        if (string.IsNullOrEmpty(_keyForHadUnlock))
        {
            var keyLockName = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].LockInactive;
            _keyForHadUnlock = ActiveLevelTools.GetKeyForHadUnlockedTheStar(null, ActiveLevelTools.IsStringContSpace(keyLockName));
        }

        var playedLevel = DataEncryption.Get(_keyForHadUnlock, -1);

        var nowlevel = CommonTools.GetTheLevel(_lockLevel);

        //当前能否获取这个箱子

        _isCanGet = CommonTools.GetTheInfoOfLevel(_lockLevel) > 0 && playedLevel > nowlevel.x;
        //点我按钮------显示状态
        Debug.Log(_keyForHadUnlock + "*-***************" + playedLevel + "__________" + nowlevel.x + _isCanGet);
        // An unavailable box returns without touching its visuals, so this method never locks a
        // box again.
        if (!_isCanGet)
        {
            return;
        }
        _tapMeAni.SetActive(_isCanGet);
        _lockObj.SetActive(!_isCanGet);

        var openkey = CSVDataInfo.GiftBoxAfterLevelInfor[_boxIndex].KeyForGiftHadOpened;
        _isHadOpenTheBox = DataEncryption.Get<int>(openkey) == 1;
        if (_isHadOpenTheBox) return;

        //队列中排队------ 对已经解锁的箱子播放打开箱子的动作
        SoundControl.Instance.PlaySound("SM01_038_SE", SoundControl.BaseSoundVolumeNum);

        DataEncryption.Set(openkey, 1);
        RoleIconInMapManagerForTheActive.BoxLock[0] = null;
    }
}
