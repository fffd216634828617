/*
 * Sets up one activity map page. Init takes the map id from the object name, places the page by
 * that id, registers it with ActiveMapsModeMoveManager and decides whether it is shown. SetState
 * runs once, and only while the page is shown. It initialises the level info, lock and box
 * components under the page with this map id and keeps the locks in LocksDictionary.
 * PlayTheAnimation and SetTheBackSprite share the sprite renderer found lazily under sign_lvup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 活动地图生成管理类
/// </summary>
public class MapIndexForActiveManager : MonoBehaviour
{
    //等待初始化信息
    private bool _isHadInit;
    //地图的id
    private int _mapId;

    /// <summary>
    /// 锁的字典
    /// </summary>
    public Dictionary<string, LevelLockRorOpenTheStarOfActive> LocksDictionary = new Dictionary<string, LevelLockRorOpenTheStarOfActive>();

    /// <summary>
    /// 生成关卡
    /// </summary>
    public void Init()
    {
        // The name must start with an int followed by '_'. For example, "3_map" gives map id 3 and
        // a local x of 30.
        _mapId = int.Parse(name.Split('_')[0]);
        transform.localPosition = new Vector3(_mapId * 10, 0, 0);
        // Each map id is registered only once, and only when the move manager exists.
        if (ActiveMapsModeMoveManager.Instance != null && !ActiveMapsModeMoveManager.Instance.MapsDictionary.ContainsKey(_mapId))
        {
            ActiveMapsModeMoveManager.Instance.MapsDictionary.Add(_mapId, this);
        }
        // The page is shown when the active map id has reached this map, or when the last level of
        // the previous map has been played. Map 0 checks its own last level.
        var tempLevelIndex = ActiveLevelTools.ActiveLevelNow(_mapId > 0 ? _mapId - 1 : _mapId, ActiveLevelTools.MaxActiveLevel);
        SetState(ActiveLevelTools.MapIdForActive >= _mapId || CommonTools.GetTheInfoOfLevel(tempLevelIndex) > 0);
    }

    /// <summary>
    /// 设置清单状态
    /// </summary>
    /// <param name="isActive"></param>
    public void SetState(bool isActive)
    {
        //初始化这个清单里所有的关卡完状态
        gameObject.SetActive(isActive);
        // A hidden page stays uninitialised, so a later SetState(true) still runs the setup once.
        if (!isActive || _isHadInit)
        {
            return;
        }
        _isHadInit = true;
        var tempInfoS = transform.GetComponentsInChildren<SelfLvlInfoForActive>();
        for (int i = 0; i < tempInfoS.Length; i++)
        {
            tempInfoS[i].Init(_mapId);
        }
        //加锁
        var tempLockS = transform.GetComponentsInChildren<LevelLockRorOpenTheStarOfActive>();
        for (int i = 0; i < tempLockS.Length; i++)
        {
            // With duplicate keys, the first lock is kept in the dictionary, but every lock still
            // gets Init.
            var key=ActiveLevelTools.IsStringContSpace(tempLockS[i].name);
            if (!LocksDictionary.ContainsKey(key))
            {
                LocksDictionary.Add(key, tempLockS[i]);
            }
            tempLockS[i].Init(_mapId);
        }
        //宝箱
        var tempBoxInfo = transform.GetComponentsInChildren<BoxInActiveInfo>();
        for (int i = 0; i < tempBoxInfo.Length; i++)
        {
            tempBoxInfo[i].Init(_mapId);
        }
    }



    /// <summary>
    /// 播放动画 抛光特效
    /// </summary>
    /// <param name="action"></param>
    public void PlayTheAnimation(UnityAction action)
    {
        if (spBack == null)
        {
            //这个动画是用来抛出光点的
            spBack = transform.FindChild("sign_lvup").GetComponent<SpriteRenderer>();
        }
        spBack.color = Color.white;
        var tempAnimationController = spBack.transform.GetChild(0).GetComponent<AnimationForThrowTheLevels>();

        StartCoroutine(tempAnimationController.InitAnimation(spBack, action));

    }

    /// <summary>
    /// 背景图
    /// </summary>
    private SpriteRenderer spBack;

    /// <summary>
    /// 未通关的关卡数
    /// </summary>
    private int isNoTHrow;

    /// <summary>
    /// 设置星星
    /// </summary>
    public void SetTheBackSprite()
    {
        if (spBack == null)
        {
            spBack = transform.FindChild("sign_lvup").GetComponent<SpriteRenderer>();
        }
        // This counts levels 1 through MaxActiveLevel of the active map that have not been played.
        for (int i = 1; i <= ActiveLevelTools.MaxActiveLevel; i++)
        {
            var tempLevelIndex = ActiveLevelTools.ActiveLevelNow(ActiveLevelTools.MapIdForActive, i);
            if (CommonTools.GetTheInfoOfLevel(tempLevelIndex) <= 0)
            {
                isNoTHrow++;
            }
        }
        // The sprite is white only when all of those levels have been played. The counter is reset
        // so the next call starts from zero.
        spBack.color = isNoTHrow <= 0 ? Color.white : Color.gray;
        isNoTHrow = 0;
    }
}
