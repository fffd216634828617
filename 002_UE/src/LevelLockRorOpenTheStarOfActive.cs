/*
 * Controls a lock on an activity map that hides part of the map until the player opens it. Awake
 * runs only in an activity scene, and only for a lock that sits right after the last level played;
 * such a lock takes one of the two RoleIconInMapManagerForTheActive.LevelLock slots. Init is
 * called with the map id by the map manager. It reads a saved unlock value to decide whether the
 * lock is already open or is ready to open. CheckCanOpen then starts a one-time coroutine that
 * saves the new unlock value and plays the lock effect. After that it refreshes the manager, fills
 * the light or moves to the next level, depending on the id passed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 限时活动锁
/// </summary>
public class LevelLockRorOpenTheStarOfActive : MonoBehaviour
{
    #region 共有变量公开 赋值对象

    /// <summary>
    /// 挡住的地图
    /// </summary>
    [SerializeField]
    private GameObject _mapGameObject;

    /// <summary>
    /// 可以解锁的关卡
    /// </summary>
    private string _myOpenLevel;

    /// <summary>
    /// 解锁节点
    /// </summary>
    public Transform LockLevel;

    /// <summary>
    /// 光
    /// </summary>
    [SerializeField]
    private Image _imageLight;

    #endregion

    #region 私有变量

    /// <summary>
    /// 关卡的list
    /// </summary>
    private List<Transform> leveList = new List<Transform>();

    /// <summary>
    /// 是否已被打开过
    /// </summary>
    private bool keyforOpen;

    /// <summary>
    /// 是否可以打开
    /// </summary>
    private bool canOpen;

    /// <summary>
    /// 记录解锁过了没有
    /// </summary>
    private string _keyForHadUnlock;

    /// <summary>
    /// 解锁的下一个关卡
    /// </summary>
    private String _lockOpenNextLevel;

    /// <summary>
    /// 是否已经播放动画了
    /// </summary>
    private bool isHadPlay;

    #endregion
    /// <summary>
    /// Awake fills _lockOpenNextLevel and _keyForHadUnlock. Init and ShowTheNormalLevel reuse these
    /// values and fetch them again only when they are empty.
    /// </summary>
    [UsedImplicitly]
    void Awake()
    {
        CanOpenTheSecondLockNow();
    }

    /// <summary>
    /// 检测当前是不是可以开锁显示B面
    /// </summary>
    private void CanOpenTheSecondLockNow()
    {
        //检测如果不在活动副本里 检测退出
        if (!ActiveLevelTools.IsThisScenceForActive)
        {
            return;
        }
        //获取最后一关
        String tempStr = CommonTools.GetLastLevel();
        Vector3 tempLevel1 = CommonTools.GetTheLevel(tempStr);
        // The lock object's name must parse as an int. The test passes only when that number
        // equals the x of the last level, for example a lock named "5" when the last level's x is
        // 5.
        if (Math.Abs(tempLevel1.x - int.Parse(LockLevel.name)) <= 0)
        {
            //获取当前页的锁
            ActiveLevelTools.GetTheNextLevelOfLock(ActiveLevelTools.IsStringContSpace(name), out _lockOpenNextLevel, out _keyForHadUnlock);
            // With no next level behind this lock, neither LevelLock slot is touched.
            if (string.IsNullOrEmpty(_lockOpenNextLevel))
            {
                return;
            }
            Vector3 tempLevel2 = CommonTools.GetTheLevel(_lockOpenNextLevel);
            // A next level with a different y than the last level leaves the lock unregistered.
            if (tempLevel2.y != tempLevel1.y)
            {
                return;
            }
            // The lock takes slot 0 only when the next level's x is exactly one above the last
            // level's x. For example, 5 and 6 go to slot 0, while 5 and 8 go to slot 1.
            if (Math.Abs(tempLevel2.x - tempLevel1.x - 1) <= 0)
            {
                RoleIconInMapManagerForTheActive.LevelLock[0] = this;
            }
            else
            {
                RoleIconInMapManagerForTheActive.LevelLock[1] = this;
            }
        }
    }

    /// <summary>
    /// 设置这个锁的状态   是不是必须等上一个关卡解锁
    /// </summary>
    /// <param name="mapId"></param>
    public void Init(int mapId)
    {
        _myOpenLevel = ActiveLevelTools.ActiveLevelNow(mapId, LockLevel.name);
        Vector3 tempLevel = CommonTools.GetTheLevel(_myOpenLevel);
        //是否已经解过锁了
        ActiveLevelTools.GetTheNextLevel(_myOpenLevel);
        _imageLight.fillAmount = 0;

        // The key is fetched here only when Awake left it empty, for example outside the lock's
        // own page or when no next level was found.
        if (string.IsNullOrEmpty(_keyForHadUnlock))
        {
            _keyForHadUnlock = ActiveLevelTools.GetKeyForHadUnlockedTheStar(null, ActiveLevelTools.IsStringContSpace(name));
        }

        // An unset key reads as -1, so a lock that was never opened is never treated as open. For
        // example, a saved 6 against a level x of 5 counts as already opened, so the map is hidden
        // and the light is full.
        int tempNmu = DataEncryption.Get(_keyForHadUnlock, -1);
        keyforOpen = tempNmu>tempLevel.x;
        _mapGameObject.SetActive(!keyforOpen);
        if (keyforOpen)
        {
           _imageLight.fillAmount = 1;
            return;
        }

        //是否已通关
        bool tempInfo = CommonTools.GetTheInfoOfLevel(_myOpenLevel) > 0;
        // The lock can open only when the level has been played and its star-lock value is also
        // above zero.
        bool tempInfo1 = DataEncryption.Get(ActiveLevelTools.GetThekeyForStarLock(_myOpenLevel), 0) > 0;
        //可以打开  等着足够星星 可以打开
        canOpen = tempInfo && tempInfo1;
        //解锁第二个锁
        if (canOpen && CommonTools.GetTheInfoOfLevel(_myOpenLevel) > 0 && string.IsNullOrEmpty(_lockOpenNextLevel))
        {
            RoleIconInMapManagerForTheActive.LevelLock[1] = this;
        }

    }


    /// <summary>
    /// 判断能打开
    /// </summary>
    public void CheckCanOpen(int id = 0)
    {
        //是否可以开锁
        if (keyforOpen)
        {
            return;
        }
        if (canOpen)
        {
            OpenNow(id);
        }
    }

    #region 解锁的过程

    /// <summary>
    /// 打开
    /// </summary>
    private void OpenNow(int id=0)
    {
        // This guard means the unlock coroutine starts at most once per lock instance.
        if (isHadPlay)
        {
            return;
        }
        isHadPlay = true;
        StartCoroutine(WaitOpenLock(id));
    }

    /// <summary>
    /// 等待打开锁
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitOpenLock(int id = 0)
    {
        //记录过的关卡
        leveList.Add(transform);
        // OpenNow is only reached when canOpen is true, so this hides the covered map.
        _mapGameObject.SetActive(!canOpen);

        yield return new WaitForSeconds(0.2f);
        //保存地图的字符串
        Vector3 tempStarLevel = ActiveLevelTools.GetLevelFromStarLock(ActiveLevelTools.IsStringContSpace(name));
        // When the star lock gives an x of 0, the saved value becomes the current level's x plus
        // 1. For example, x 5 saves 6. A later Init then finds 6 > 5 and treats the lock as open.
        float tempNumMap = Math.Abs(tempStarLevel.x) <= 0f ? CommonTools.GetTheLevel(_myOpenLevel).x + 1 : tempStarLevel.x;
        DataEncryption.Set(_keyForHadUnlock, tempNumMap);
        Debug.Log(_keyForHadUnlock + ":_______************:" + tempNumMap + ";__________ V: " + DataEncryption.Get(_keyForHadUnlock, 0));

        //播放动画
        StartCoroutine(CommonTools.PlayTheAnimationAndParticl(transform, "eff_lock", delegate
        {
            // The id chosen by the caller of CheckCanOpen picks the follow-up once the eff_lock
            // animation finishes. Other values do nothing more.
            switch (id)
            {
                case 0:
                    //直接打开的解锁就在副本中改变状态
                    RoleIconInMapManagerForTheActive.Instance.Init();
                    break;
                case 1:
                    //已经走过的关卡   直接打开锁
                    break;
                case 2:
                    AniforTheLight();
                    break;
                case 3:
                    // 第二个锁打开
                    StartCoroutine(RoleIconInMapManagerForTheActive.Instance.MoveTheNextLevel(_lockOpenNextLevel));
                    break;
            }

        }));
    }


    #endregion

    #region 震动光特效

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="action"></param>
    public void AniforTheLight(UnityAction action = null)
    {
        Timer.createTimer("timeForOpenLocker").startTiming(0.5f, delegate
        {
            if (action != null)
            {
                action();
            }
        }, delegate (float t)
        {
            // The fill is doubled so that a t of 0.5 gives a full fill of 1.
            _imageLight.fillAmount = t * 2;
        }, true);


    }

    #endregion
    /// <summary>
    /// 解锁完  把下一关设置成普通关卡
    /// </summary>
    public void ShowTheNormalLevel()
    {
        if (string.IsNullOrEmpty(_lockOpenNextLevel))
        {
            ActiveLevelTools.GetTheNextLevelOfLock(ActiveLevelTools.IsStringContSpace(name), out _lockOpenNextLevel, out _keyForHadUnlock);
        }
        // The next level is switched to a normal button only when it is registered in
        // LevelPlaceDictionary.
        if (CommonTools.LevelPlaceDictionary.ContainsKey(_lockOpenNextLevel))
        {

            CommonTools.LevelPlaceDictionary[_lockOpenNextLevel].GetComponent<SelfLvlInfoForActive>().LevelInfoForActive.SetTheNormalLevelButtonBack();
            CommonTools.PlayTheParticl(CommonTools.GetTheCurLevelTransform(_lockOpenNextLevel).transform, CommonTools.EffectNameWhenLevelButtonFirstOpen);

        }
    }



}
