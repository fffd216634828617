/*
 * Keeps one shared manager, created on first use, that holds the current level's TaskInfo, the
 * props list, the RoleInfo and a set of per-level counters. Gameplay code adds to the counters
 * through the Add methods; AddData then passes each non-zero counter to the matching CommonTools
 * method and zeroes all of them through Init. The level is chosen through CurLevelStr, which
 * accepts only strings found in CSVDataInfo.LvlInfo and loads a new TaskInfo each time; taskInfo
 * loads the current level lazily when none is held.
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
/// 游戏管理 实例类 单例模式
/// </summary>
public class GameManager
{
    //单例
    private static GameManager instance;
    //数据
    private TaskInfo _taskInfo;
    //道具使用情况
    public List<PropsType> props = new List<PropsType>();
    public RoleInfo roleInfo = new RoleInfo();

    public bool isShowObsName;
    //燃烧数量
    int MarsCount = 0;
    //月球数量
    int MoonCount = 0;
    //木星
    int JupiterCount = 0;
    //水
    int WaterCount = 0;
    //金星
    int venusCount = 0;
    //心
    int heartCount = 0;
    //石头
    int OrnamentCount = 0;
    //怪物
    int MonsterCount = 0;
    //超级大陆
    int LookLuNaCount = 0;
    //棋盘
    int boardCount = 0;
    //水晶石
    int CrystalCount = 0;
    //毒牙
    int PoisonousMonsterCount = 0;
    //敌人
    int EnemyCount = 0;
    //镜块
    int MirrorCount = 0;
    //技能
    int SkillsCount = 0;

    #region 属性
    public const int MaxLevel = 30;
    /// <summary>
    /// Creation has no lock; after ReSet the next read builds a new manager whose counters, props
    /// and level start from their initial values.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
    public TaskInfo taskInfo
    {
        get
        {
            if (_taskInfo == null)
            {
                // Re-assigning the stored string runs the setter, which validates it and loads the
                // TaskInfo; if the string is not in LvlInfo the setter returns early and this
                // getter returns null.
                CurLevelStr = curLevelStr;
            }
            return _taskInfo;
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// Only drops the static reference; code already holding the old manager keeps using its state.
    /// </summary>
    public void ReSet()
    {
        instance = null;
    }
    public const string DefaltLevel = "1";
    private string curLevelStr = "1";
    public string CurLevelStr
    {
        get
        {
            return curLevelStr;
        }

        set
        {
            // Unknown values are ignored silently, keeping the previous level and TaskInfo; if
            // LvlInfo is empty, All is true and every value is ignored.
            if (CSVDataInfo.LvlInfo.All(lev => lev.x != value)) return;
            this.curLevelStr = value;
            // Runs even when the value equals the current one, so assigning the same level reloads
            // its TaskInfo.
            _taskInfo = TaskInfo.GetTaskInfo(curLevelStr);
        }
    }
    public Vector2 CurLVL_V2
    {
        get {
            return CommonTools.GetTheLevel(CurLevelStr);
        }
    }
    /// <summary>
    /// 是否是普通关卡
    /// </summary>
    public bool IsNormalLvl
    {
        // Any level string containing "ac" anywhere counts as not normal.
        get { return !CurLevelStr.Contains("ac"); }
    }
    #endregion
    /// <summary>
    /// 是否可以使用道具
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public bool IsCanUseTool(PropsType pt)
    {
        // When this CommonTools lookup returns zero or less, no prop can be used, POWER included.
        if (CommonTools.GetTheInfoOfLevel("7", 0, null) <= 0)
        {
            return false;
        }
        switch (pt)
        {
            case PropsType.POWER:
                // POWER additionally requires a role level of at least 2; every other prop passes
                // once the check above does.
                return roleInfo.lvl > 1;
            default:
                break;
        }
        return true;
    }
    //初始化 数据
    public void Init()
    {
        MarsCount = 0;
        MoonCount = 0;
        JupiterCount = 0;
        WaterCount = 0;
        venusCount = 0;
        heartCount= 0;
        OrnamentCount =0;
        MonsterCount =0;
        LookLuNaCount= 0;
        CrystalCount = 0;
        PoisonousMonsterCount = 0;
        EnemyCount = 0;
        MirrorCount = 0;
        SkillsCount = 0;
        boardCount = 0;
    }
    /// <summary>
    /// 主页 燃烧
    /// </summary>
    public void AddDestoryMarsCount(int count)
    {
        // Counters accept any int, negatives included, with no bounds check; the other Add methods
        // work the same way on their own counters.
        MarsCount += count;
    }
    /// <summary>
    /// 月球
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryMoonCount(int count)
    {
        MoonCount += count;
    }
    /// <summary>
    /// 木星
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryJupiterCount(int count)
    {
        JupiterCount += count;
    }
    /// <summary>
    /// 水
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryWaterCount(int count)
    {
        WaterCount += count;
    }
    /// <summary>
    /// 金星
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryvenusCount(int count)
    {
        venusCount += count;
    }
    /// <summary>
    /// 心
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryheartCount(int count)
    {
        heartCount += count;
    }
    /// <summary>
    /// 石头
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryOrnamentCount(int count)
    {
        OrnamentCount += count;
    }
    /// <summary>
    /// 怪兽
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryMonsterCount(int count)
    {
        MonsterCount += count;
    }
    /// <summary>
    /// 异世援军
    /// </summary>
    /// <param name="count"></param>
    public void AddLookLuNaCount(int count)
    {
        LookLuNaCount += count;
    }

    /// <summary>
    /// 棋盘
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryboardCount(int count)
    {
        boardCount += count;
    }
    /// <summary>
    /// 水晶石
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryCrystalCount(int count)
    {
        CrystalCount += count;
    }
    /// <summary>
    /// 毒牙
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryPoisonousMonsterCount(int count)
    {
        PoisonousMonsterCount += count;
    }
    /// <summary>
    /// 敌人
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryEnemyCount(int count)
    {
        EnemyCount += count;
    }
    /// <summary>
    /// 镜块
    /// </summary>
    /// <param name="count"></param>
    public void AddDestoryMirrorCount(int count)
    {
        MirrorCount += count;
    }
    /// <summary>
    /// 技能
    /// </summary>
    /// <param name="count"></param>
    public void AddUseSkillsCount(int count)
    {
        SkillsCount += count;
    }
    /// <summary>
    /// 是否开启评价
    /// </summary>
    /// <returns></returns>
    public bool IsSetResult()
    {
        //关卡 <=4 是教程
        if (IsNormalLvl)
        {
            // Example: a normal level whose parsed x is 3 returns false; a level string containing
            // "ac" skips this test and returns true.
            if (CurLVL_V2.x <= 4)
            {
                return false;
            }

        }
        return true;
    }
    public void AddData()
    {
        // Each counter is flushed on its own; a counter that sums to zero, even after negative
        // adds, is not sent.
        if (MarsCount != 0)
        {
            CommonTools.AddDestoryMarsCount(MarsCount);
        }
        if (MoonCount != 0)
        {
            CommonTools.AddDestoryMoonCount(MoonCount);
        }
        if (JupiterCount != 0)
        {
            CommonTools.AddDestoryJupiterCount(JupiterCount);
        }
        if (WaterCount != 0)
        {
            CommonTools.AddDestoryWaterCount(WaterCount);
        }
        if (venusCount != 0)
        {
            CommonTools.AddDestoryvenusCount(venusCount);
        }
        if (heartCount != 0)
        {
            CommonTools.AddDestoryheartCount(heartCount);
        }
        if (OrnamentCount != 0)
        {
            CommonTools.AddDestoryOrnamentCount(OrnamentCount);
        }
        if (MonsterCount != 0)
        {
            CommonTools.AddDestoryMonsterCount(MonsterCount);
        }
        if (LookLuNaCount != 0)
        {
            CommonTools.AddLookLuNaCount(LookLuNaCount);
        }
        if (CrystalCount != 0)
        {
            CommonTools.AddDestoryCrystalCount(CrystalCount);
        }
        if (PoisonousMonsterCount != 0)
        {
            CommonTools.AddDestoryPoisonousMonsterCount(PoisonousMonsterCount);
        }
        if (EnemyCount != 0)
        {
            CommonTools.AddDestoryEnemyCount(EnemyCount);
        }
        if (MirrorCount != 0)
        {
            CommonTools.AddDestoryMirrorCount(MirrorCount);
        }
        if (SkillsCount != 0)
        {
            CommonTools.AddUseSkillsCount(SkillsCount);
        }
        if (boardCount != 0)
        {
            CommonTools.AddDestoryboardCount(boardCount);
        }

        // Zeroing after the flush keeps a second AddData call from sending the same counts twice.
        Init();
    }
}
