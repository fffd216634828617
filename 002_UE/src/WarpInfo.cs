/*
 * Decides when a warp can be produced. Init parses a step target, a per-window warp target and a
 * warp cap. OnMoveOneStep counts steps and opens a one-step window every stepTar steps.
 * ProduceWarp and AddWarp raise the warp count, and GetWarpEleInfo returns the warp element only
 * while that window is open.
 */
using System.Linq;

/// <summary>
/// 传送阵信息类
/// </summary>
public class WarpInfo
{
    public bool isWarp;
    private int stepTar, warpTar, warpMax, curWarp, proWarp;
    private bool isDorp, isCanProForStep;
    private int moveSteps;
    private string codeWarp = "50";

    #region 外 壳
    /// <summary>当前状态下能够打传送阵</summary>
    public bool IsCanProduceWarp { get { return isDorp && isWarp && isCanProForStep; } }
    public void Init(string warp,string codeWarp_ = "50")
    {
        codeWarp = codeWarp_;
        if (string.IsNullOrEmpty(warp)) return;
        isDorp = true;
        isWarp = true;
        // Expects "steps|target)max"; for "3|2)5", stepTar is 3, warpTar 2 and warpMax 5.
        var splits = warp.Split(')');
        var targets = splits[0].Split('|');
        stepTar = int.Parse(targets[0]);
        warpTar = int.Parse(targets[1]);
        warpMax = int.Parse(splits[1]);
    }
    /// <summary>当有其它队伍打传送阵时</summary>
    public void AddWarp()
    {
        isWarp = true;
        curWarp++;
    }
    /// <summary>当其它队伍走出判定范围时</summary>
    public void RemoveWarp()
    {
        curWarp--;
    }
    /// <summary>只是自己打传送阵情况下</summary>
    public void ProduceWarp()
    {
        curWarp++;
        proWarp++;
        if (proWarp >= warpTar || curWarp >= warpMax) isCanProForStep = false;
    }
    public void OnMoveOneStep(TaskInfo info)
    {
        if (!isDorp || !isWarp) return;
        // An open window lasts one step: the next step closes it and restarts the count.
        if (isCanProForStep)
        {
            moveSteps = 0;
            proWarp = 0;
            isCanProForStep = false;
        }
        moveSteps++;
        // At the cap, steps still accumulate but no window opens.
        if (curWarp >= warpMax) { isCanProForStep = false; return; }
        if (moveSteps >= stepTar)
        {
            moveSteps = 0;
            proWarp = 0;
            isCanProForStep = true;
        }
    }
    /// <summary>显示能打得传送阵事件</summary>
    public ElementInfo GetWarpEleInfo()
    {
        if (IsCanProduceWarp)
            return CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == codeWarp);
        return null;
    }
    #endregion
}
