/*
 * Collects SelfInfo entries and, on each ToAction call, either raises OnDemonAction or runs the
 * given callback at once. The event needs a non-empty list and at least one OnMoveOneStep call
 * since the last raised event, after which the move count restarts at zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 对魔王
/// </summary>
public class DemonInfo 
{
    public UE.UnityEvent<DemonInfo> OnDemonAction = new UE.UnityEvent<DemonInfo>();
    public bool isActive;
    public UnityAction actionCallBack;
    public List<SelfInfo> allDemons = new List<SelfInfo>();
    //新添加的你 可以行动的 要进行正常是判断
    private int moveCount;
    public void AddMask(SelfInfo info)
    {
        info.isShowJustNow = true;
        allDemons.Add(info);
    }
    public void RemoveMask(SelfInfo info)
    {
        allDemons.Remove(info);
    }
    public void ToAction(UnityEngine.Events.UnityAction callBack)
    {
        // Stored before the check, so OnDemonAction listeners can still reach it through the
        // instance they receive.
        actionCallBack = callBack;
        //如果 没有魔王存在 直接回调
        if (!IsActive())
        {
            actionCallBack();
            return;
        }
        OnDemonAction.Invoke(this);
        moveCount = 0;
    }
    public void OnMoveOneStep(TaskInfo info)
    {
        moveCount++;
    }
    private bool IsActive()
    {
        return this.allDemons.Count!=0&& moveCount != 0;
    }
}
