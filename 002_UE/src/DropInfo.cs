/*
 * Holds the elements waiting to drop and decides, one request at a time, whether one may drop now.
 * Init, called once all candidates are added, sets a first move threshold f0 and a repeating one
 * fn. Moves counted by OnMoveOneStep and requests queued by RemoveOne both let GetDropEleInfo hand
 * out a random candidate.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using System.Linq;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 落魄类型
/// </summary>
public class DropInfo
{

    private List<ElementInfo> dropInfoList = new List<ElementInfo>();
    private int f0;
    private int fn;
    //默认是 f0
    private bool isF0 = true;
    private int removeCount;
    private int moveSteps;


    /// <summary>
    /// 初始化方法 数据中心 一个方法进入
    /// </summary>
    public void Init(TaskInfo info)
    {
        int i0 = dropInfoList.Count;
        //没有落魄对象
        if (i0==0)
        {
            return;
        }
        // Example: limitNum 20 with 5 candidates gives f0 = 16.
        f0 = info.limitNum - (i0 - 1);

        //落魄对象 是 1 个或2个
        if (i0<=2)
        {
            isF0 = false;
            fn = 7;
        }
        else
        {
            //f0 个移动 会降下 实现公式
            fn = f0  / (i0-1);
        }
    }
    public void AddDropEleInfo(ElementInfo info)
    {
        dropInfoList.Add(info);
    }
    /// <summary>
    /// 获取可以落魄的 对象
    //也表示我们的要开始落魄了 进行数据中心自动-1
    /// </summary>
    /// <returns></returns>
    public ElementInfo GetDropEleInfo() {
        if (!IsDrop())
        {
            return null;
        }
        // Range with int arguments excludes the upper bound, so the index is always valid for the
        // non-empty list.
        int _index= UnityEngine.Random.Range(0, dropInfoList.Count);
        ElementInfo info = dropInfoList[_index];
        dropInfoList.RemoveAt(_index);
        return info;
    }
    public void RemoveEleInfo(ElementInfo info)
    {
        //存在才可以移除
        if (dropInfoList.Contains(info))
        {
            dropInfoList.Remove(info);
        }
    }


    private int F
    {
        get {
            return isF0 ? f0 : fn;
        }
    }
    private bool IsDrop()
    {
        if (dropInfoList.Count==0)
        {
            return false;
        }
        // Queued RemoveOne requests are served first and leave moveSteps untouched.
        if (removeCount - 1 >= 0)
        {
            removeCount--;
            return true;
        }

        //移动次数 已经达到阙值
        if (moveSteps>=F)
        {
            //直接默认成fn 移动
            isF0 = false;
            moveSteps = 0;
            return true;
        }
        return false;
    }
    public void RemoveOne()
    {
        removeCount++;
    }

    public void OnMoveOneStep(TaskInfo info)
    {
        moveSteps++;
    }


}
