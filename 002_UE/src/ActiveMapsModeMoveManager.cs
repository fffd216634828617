/*
 * Slides the container of activity maps sideways so that the map indexed by
 * ActiveLevelTools.MapIdForActive is in view, and keeps that static index in step with the slide.
 * The button handlers call MoveTheMapAnimation, which changes the index first and then tweens the
 * container over 0.2 s. When the tween completes it places the role icon on the new map's first
 * stage, refreshes the activity UI and runs an optional callback. The _isMove flag blocks the
 * button handlers while a slide is running.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 控制集合地图的显示活动的控制类
/// </summary>
public class ActiveMapsModeMoveManager : MonoBehaviour
{
    public static ActiveMapsModeMoveManager
        Instance;

    public Dictionary<int, MapIndexForActiveManager> MapsDictionary =
        new Dictionary<int, MapIndexForActiveManager>();

    private bool _isMove;

    public void OnEnable()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
        // Map n sits at x = n * 10, so the container moves to -n * 10; map index 2 puts it at x =
        // -20.
        transform.localPosition = new Vector3(-ActiveLevelTools.MapIdForActive * ActiveLevelTools.DistanceBetweenMap, 0, 0);

        var mapIndex = transform.GetComponentsInChildren<MapIndexForActiveManager>();

        for (var i = 0; i < mapIndex.Length; i++)
        {
            mapIndex[i].Init();
        }
    }

    /// <summary>
    /// 界面地图向前移动
    /// </summary>
    public void OnclickTheNextButton()
    {
        if (_isMove) return;
        // Forward -1 raises the map index by one, which is allowed only below MaxMapId - 1, so
        // index 3 is the last map.
        if (ActiveLevelTools.MapIdForActive < ActiveLevelTools.MaxMapId - 1)
            MoveTheMapAnimation(-1);
    }

    /// <summary>
    /// 界面地图向后移动
    /// </summary>
    public void OnclickTheUpButton()
    {
        if (_isMove) return;
        if (ActiveLevelTools.MapIdForActive > 0)
            MoveTheMapAnimation(1);
    }

    /// <summary>
    /// Does not check _isMove, unlike the two click handlers.
    /// </summary>
    public void ShowTheNextLevelMapButton(UnityAction action)
    {
        if (ActiveLevelTools.MapIdForActive < ActiveLevelTools.MaxMapId - 1)
            MoveTheMapAnimation(-1, action);
    }

    private void MoveTheMapAnimation(int forward, UnityAction action = null)
    {//更新角色到达[地图地图ID][关卡ID1]的关卡
        if (ActiveLevelTools.MapIdForActive >= 0 && ActiveLevelTools.MapIdForActive < ActiveLevelTools.MaxMapId)
        {
            _isMove = true;
            // forward is subtracted, so -1 moves to the next map and 1 to the previous one; the
            // range guard above tests the index before this change.
            ActiveLevelTools.MapIdForActive -= forward;

            if (RoleIconInMapManagerForTheActive.Instance != null)
                RoleIconInMapManagerForTheActive.Instance._objGameObject.SetActive(false);

            DoTweenAnimationCtrl.MoveTargetToLocalPos(transform,
                new Vector3(-ActiveLevelTools.MapIdForActive * ActiveLevelTools.DistanceBetweenMap, 0, 0), 0.2f, Ease.Linear,
                () =>
                {
                    if (RoleIconInMapManagerForTheActive.Instance != null)
                    {
                        //当前地图的第一个关卡的位置
                        var curlevelstr = ActiveLevelTools.ActiveLevelNow(ActiveLevelTools.MapIdForActive, 1);
                        // The first stage's key must be present in
                        // CommonTools.LevelPlaceDictionary, because the indexer throws on a
                        // missing key and the rest of this callback, including the reset of
                        // _isMove, would not run.
                        var curPos = CommonTools.LevelPlaceDictionary[curlevelstr].transform;
                        RoleIconInMapManagerForTheActive.Instance.transform.position = curPos.position + new Vector3(0f, 1f, 0f);
                        RoleIconInMapManagerForTheActive.Instance._objGameObject.SetActive(true);
                    }

                    if (UiForActivityLevelManage.Instance != null)
                    {
                        UiForActivityLevelManage.Instance.RefreshTheUi();
                    }

                    if (action != null) action();
                    _isMove = false;
                });
        }
    }
}
