/*
 * Builds and runs the state of one level from its CSV row. The constructor parses the limit, the
 * star thresholds and the task counts, sets up the drop, boss, prism and other sub-systems, and
 * subscribes their step handlers to OnMoveOneStepEvent. During play, callers report moves through
 * MoveOneStep, cleared elements through SubmitTask and score through AddIntegeral. The last two
 * both end in CheckTask, which marks the level complete once the first star threshold is met and
 * every task count is zero. Timed levels need StartTimer to begin the countdown, and RelationInfo
 * is static, so all instances share it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using System.Linq;
using Random = UnityEngine.Random;

/// <summary>
/// 关卡信息
/// </summary>
/// 
[Serializable]
public class TaskInfo
{
    /// <summary>
    /// Holds the remaining moves on step levels or the remaining seconds on timed levels, and play
    /// keeps updating it; IsLimitOver treats any value of 0 or below as used up.
    /// </summary>
    public int limitNum;
    /// <summary>
    /// A value of 0 means a timed level and 1 means a step level, which are the two branches
    /// StartTimer, MoveOneStep and the pause methods test.
    /// </summary>
    public int limitType;
    public LvlInfoForRandom lvlInfoRandom;
    /// <summary>
    /// 任务和积分的描述
    /// </summary>
    public UE.UnityEvent<TaskKeyValuePair> OnRefreshTask = new UE.UnityEvent<TaskKeyValuePair>();
    public UE.UnityEvent<int> OnRefreshIntegeral = new UE.UnityEvent<int>();
    public UE.UnityEvent<int> OnRefreshLimit = new UE.UnityEvent<int>();
    public UE.UnityEvent<TaskInfo> OnCompleteTask = new UE.UnityEvent<TaskInfo>();
    public UE.UnityEvent<int> OnLimitState = new UE.UnityEvent<int>();   //0--剩余 ，1-玩家靠近,-1初始状态，2-倒计时完成
    public UE.UnityEvent<TaskInfo> OnEndGame = new UE.UnityEvent<TaskInfo>();
    public UE.UnityEvent<TaskInfo> OnMoveOneStepEvent = new UE.UnityEvent<TaskInfo>(); //走一步事件
    public UE.UnityEvent<float> TaskProcessEvent = new UE.UnityEvent<float>(); //TaskProcessEvent

    public static RelationInfo relationInfo;
    /// <summary>
    /// The constructor adds exactly three entries, and entry 0 also serves as the score needed for
    /// completion in CheckTask.
    /// </summary>
    public List<int> targetIntegrals = new List<int>(); //1 2 3 星对应的积分
    public Dictionary<string, TaskKeyValuePair> taskDic = new Dictionary<string, TaskKeyValuePair>();

    private int integeral;  //当前关卡的积分
    public bool IsComplete; //是否完成
    private TaskState ts;
    public LvlInfo LevelInfo;
    public WarpInfo warpInfo = new WarpInfo();
    public WarpInfo warpInfo2 = new WarpInfo();
    public AddFiveInfo addFiveInfo = new AddFiveInfo();
    public DropInfo dropInfo = new DropInfo();
    public RunaInfo runaInfo = new RunaInfo();
    public BossInfo bossInfo = new BossInfo();
    private BossBasicInfo bossBasicInfo = new BossBasicInfo();
    public BlackFogInfo fogInfo = new BlackFogInfo();
    public BlackMaskInfo maskInfo = new BlackMaskInfo();
    public TransmitInfo transmitInfo = new TransmitInfo();
    public PrismInfo prismInfo = new PrismInfo();
    public SkillInfo skillInfo = new SkillInfo();  // 技能子类

    public float P_Integeral = 1;  //默认是天使积分


    public BoxInformation BoxInfors;

    private Timer timer;

    /// <summary>
    /// Holds the total seconds for the current timed run, which ChangeLimitNum extends; the timer's
    /// progress fraction is scaled against it.
    /// </summary>
    private float ln;

    /// <summary>
    /// 是否无限制
    /// </summary>
    /// <value><c>true</c> if this instance is limit over; otherwise, <c>false</c>.</value>
    public bool IsLimitOver
    {
        get { return limitNum <= 0; }
    }

    public DemonInfo demonInfo = new DemonInfo();

    public int Integeral
    {
        get { return integeral; }
    }

    public int StarCount
    {
        get
        {
            // Scans from the highest threshold down, so the first match is the star count: with
            // targets 100/200/300 and a score of 250, index 1 matches and the result is 2.
            for (int i = targetIntegrals.Count - 1; i >= 0; i--)
            {
                if (integeral >= targetIntegrals[i])
                {
                    return i + 1;
                }
            }

            return 0;
        }
    }
    public TaskState Ts
    {
        get { return ts; }
        set { ts = value; }
    }

    /// <summary>
    /// 静态创建方法
    /// </summary>
    /// <param name="lvl"></param>
    /// <returns></returns>
    /// 
    public static TaskInfo GetTaskInfo(int lvl)
    {
        // Finds the row whose x column equals the level's decimal text, so level 7 matches "7".
        return new TaskInfo(CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == lvl.ToString()));
    }

    public static TaskInfo GetTaskInfo(string lvlText)
    {
        return new TaskInfo(CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == lvlText));
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="lvlInfo"></param>
    private TaskInfo(LvlInfo lvlInfo)
    {
        LevelInfo = lvlInfo;
        lvlInfoRandom = new LvlInfoForRandom(lvlInfo.randomEleCode.Split('|'), lvlInfo.randomP.Split('|'));

        //任务和积分初始化    
        if (relationInfo == null)
        {
            // Built from the first two relation rows on the first construction and reused by every
            // later TaskInfo.
            relationInfo = new RelationInfo(CSVDataInfo.EleRelationInfo[0],
                CSVDataInfo.EleRelationInfo[1]);
        }

        //限制初始化
        string[] types = lvlInfo.limitType.Split('|');
        string[] lnums = lvlInfo.limitNum.Split('|');

        // Each pair overwrites the previous one, so with several entries the last decides
        // limitType; a type other than "0" or "1" still sets limitType but leaves limitNum at 0.
        for (int i = 0; i < types.Length; i++)
        {
            limitType = int.Parse(types[i]);
            if (types[i] == "0")
            {
                limitNum = int.Parse(lnums[i]);
            }
            else if (types[i] == "1")
            {
                limitNum = int.Parse(lnums[i]);
            }
        }

        //积分 星对应积分初始化
        targetIntegrals.Add(lvlInfo.RequireIntegral);
        targetIntegrals.Add(lvlInfo.RequireIntegral2);
        targetIntegrals.Add(lvlInfo.RequireIntegral3);

        //任务初始化 星对应积分初始化
        string[] types_ = lvlInfo.taskType.Split('|');
        string[] nums_ = lvlInfo.taskNum.Split('|');
        // taskType and taskNum are parallel lists. A code with no element row is skipped, and a
        // repeated code throws from Dictionary.Add.
        for (int i = 0; i < types_.Length; i++)
        {
            ElementInfo eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == types_[i]);
            if (eleInfo == null)
            {
                continue;
            }

            int num = int.Parse(nums_[i]);
            taskDic.Add(types_[i], new TaskKeyValuePair()
            {
                key = types_[i],
                eleInfo = eleInfo,
                taskCount = num,
                taskCount_total = num
            });


            switch (types_[i])
            {
                case "51":
                case "52":
                case "53":
                    // Queues one drop entry per required item, so "51" with a count of 3 adds
                    // three entries.
                    for (int j = 0; j < num; j++)
                    {
                        dropInfo.AddDropEleInfo(eleInfo);
                    }
                    break;
                case "57":
                    SetBossBasicInfo(lvlInfo, CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == types_[i]));

                    break;
                case "58":
                    SetBossBasicInfo(lvlInfo, CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == types_[i]));

                    SetBossObsInfo(lvlInfo);
                    break;
                case "120":
                    SetBossBasicInfo(lvlInfo, CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == types_[i]));

                    SetBossObsInfo(lvlInfo);
                    bossBasicInfo.p_desSpec = lvlInfo.bossOrange;
                    break;
                case "79":
                    PrismBasicInfo prismBasicInfo = new PrismBasicInfo();
                    // The prism field reads as "codes)hp", e.g. "1|2|3)20". The task count is then
                    // replaced by the hp, while taskCount_total keeps the configured number.
                    string[] strs = lvlInfo.prism.Split(')');
                    prismBasicInfo.randCodes = strs[0].Split('|');
                    prismBasicInfo.hp = int.Parse(strs[1]);
                    prismBasicInfo.eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == types_[i]);
                    prismBasicInfo.isActive = true;

                    prismInfo.Init(this, prismBasicInfo);
                    taskDic[types_[i]].taskCount = (int)prismBasicInfo.hp;
                    break;
                default:
                    break;
            }
        }

        // Listeners run in the order they are added here on every MoveOneStep.
        warpInfo.Init(lvlInfo.warp,"50");
        OnMoveOneStepEvent.AddListener(warpInfo.OnMoveOneStep);
        warpInfo2.Init(lvlInfo.warp2, "110");
        OnMoveOneStepEvent.AddListener(warpInfo2.OnMoveOneStep);
        addFiveInfo.Init(lvlInfo.add5);
        OnMoveOneStepEvent.AddListener(addFiveInfo.OnMoveOneStep);
        OnMoveOneStepEvent.AddListener(demonInfo.OnMoveOneStep);
        dropInfo.Init(this);
        OnMoveOneStepEvent.AddListener(dropInfo.OnMoveOneStep);
        bossInfo.Init(this, bossBasicInfo);
        OnMoveOneStepEvent.AddListener(bossInfo.OnMoveOneStep);
        OnMoveOneStepEvent.AddListener(fogInfo.OnMoveOneStep);
        OnMoveOneStepEvent.AddListener(maskInfo.OnMoveOneStep);

        OnMoveOneStepEvent.AddListener(prismInfo.OnMoveOneStep);
        skillInfo.Init();   // 技能子类

        BoxInfors = new BoxInformation(LevelInfo);
    }

    private void SetBossBasicInfo(LvlInfo lvlInfo, ElementInfo eleInfo)
    {
        bossBasicInfo.isActive = true;
        // removeBossCode reads as "codes)steps)hp", e.g. "4|5)6)30" gives two release elements,
        // setRBCteps 6 and hp 30. A code with no element row is added as null.
        string[] strs = lvlInfo.removeBossCode.Split(')');
        string[] rcs = strs[0].Split('|');
        bossBasicInfo.setRBCteps = int.Parse(strs[1]);
        for (int j = 0; j < rcs.Length; j++)
        {
            ElementInfo rcEleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == rcs[j]);
            bossBasicInfo.removeBossCodes.Add(rcEleInfo);
        }

        bossBasicInfo.eleInfo = eleInfo;
        bossBasicInfo.hp = int.Parse(strs[2]);
    }

    private void SetBossObsInfo(LvlInfo lvlInfo)
    {
        bossBasicInfo.isActive = true;
        // bossObs reads as "codes)counts", where the second segment fills setObsCount in order.
        string[] strs = lvlInfo.bossObs.Split(')');
        string[] bcs = strs[1].Split('|');
        int count = bcs.Length;

        bossBasicInfo.setObsCount = new int[count];
        for (int j = 0; j < count; j++)
        {
            bossBasicInfo.setObsCount[j] = int.Parse(bcs[j]);
        }

        string[] os = strs[0].Split('|');
        for (int j = 0; j < os.Length; j++)
        {
            ElementInfo bossObsCodes = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == os[j]);
            bossBasicInfo.bossObs.Add(bossObsCodes);
        }
    }

    public void ChangeLimitNum(int num)
    {
        // A positive num adds time or moves. On a running timed level the timer target and ln grow
        // too, so the countdown that follows stays consistent.
        limitNum += num;
        OnRefreshLimit.Invoke(limitNum);
        if (limitType == 0 && timer != null && !IsOver())
        {
            timer.changeTargetTime(num);   //时间维度类型
            ln += num;  //一共的时间
        }
    }

    public void StartTimer()
    {
        if (limitType == 0)  //时间维度类型
        {
            ln = limitNum;
            timer = Timer.createTimer("limit");
            timer.startTiming(limitNum, LimitOver, (p) =>
                {
                    // Converts the timer's progress fraction into remaining seconds: with ln 60
                    // and p 0.25, limitNum becomes 45.
                    limitNum = (int)(ln * (1.0f - p)); //逐渐减1
                    OnRefreshLimit.Invoke(limitNum);
                    return;
                });
        }
    }



    public void MoveOneStep()
    {
        if (limitType == 1)  //step类型
        {
            // Only decrements while moves remain, so extra steps after running out neither go
            // negative nor fire LimitOver again.
            if (limitNum > 0)
            {
                --limitNum;

                if (limitNum <= 0)
                {
                    LimitOver();
                }

                OnRefreshLimit.Invoke(limitNum);
            }
        }

        // Runs every subscribed sub-system on every step, whatever the limit type.
        OnMoveOneStepEvent.Invoke(this);
    }

    /// <summary>
    /// 暂停任务计时
    /// </summary>
    public void PasueTask()
    {
        // Turns the touch input flag off through CommonTools before pausing a timed countdown.
        if (CommonTools.GetEasyTouchEnable())
            CommonTools.SetEasyTouchEnable(false);
        if (limitType == 0 && timer != null)
        {
            timer.pauseTimer();
        }
    }

    public void ContinueTask()
    {
        if (!CommonTools.GetEasyTouchEnable())
            CommonTools.SetEasyTouchEnable(true);
        if (limitType == 0 && timer != null && !IsOver())
        {
            // Clears the timer's end flag before resuming; this is skipped once IsOver is true.
            timer.isEnd = false;
            timer.connitueTimer();
        }
    }

    private void LimitOver()
    {
        PasueTask();
        OnLimitState.Invoke(2);
    }

    public void SubmitTask(ElementInfo eleInfo)
    {
        if (IsComplete)
            return;

        if (taskDic.Count == 0)
            return;

        // A direct code match counts at once. Otherwise a special element (h, v, popping, paint,
        // add5) whose tag matches a task is counted against the normal element with that tag.
        if (taskDic.ContainsKey(eleInfo.code))
        {
            ChangeTask(eleInfo.code);
        }
        else if (taskDic.Any(item => item.Value.eleInfo.tag == eleInfo.tag))
        {
            switch (eleInfo.eleType)
            {
                case "h":
                case "v":
                case "popping":
                case "paint":
                case "add5":  //t跟add5类似于伪消除
                    // Position links the lists: a tag at index 2 in the normal tag list maps to
                    // the code at index 2 in the normal code list.
                    int index = relationInfo.tagsDic[EleType.normal].IndexOf(eleInfo.tag);
                    string key = relationInfo.codesDic[EleType.normal][index];
                    ChangeTask(key);
                    break;
            }
        }
    }

    public bool IsContainTask(ElementInfo eleInfo)
    {
        if (IsComplete)
            return false;

        // Only elements tagged a–f, or of type drop, can count toward tasks.
        if (eleInfo.tag != "a" && eleInfo.tag != "b" && eleInfo.tag != "c" && eleInfo.tag != "d" && eleInfo.tag != "e" && eleInfo.tag != "f" && eleInfo.eleType != "drop")
        {
            return false;
        }

        if (taskDic.Count == 0)
            return false;

        if (taskDic.ContainsKey(eleInfo.code))
        {
            return taskDic[eleInfo.code].taskCount > 0;

        }
        else if (taskDic.Any(item => item.Value.eleInfo.tag == eleInfo.tag))
        {
            switch (eleInfo.eleType)
            {
                case "h":
                case "v":
                case "paint":
                case "popping":
                case "add5":
                    int index = relationInfo.tagsDic[EleType.normal].IndexOf(eleInfo.tag);
                    string key = relationInfo.codesDic[EleType.normal][index];

                    // The mapped normal code may not be a task at all, so it is checked before
                    // indexing.
                    if (taskDic.ContainsKey(key))
                    {
                        return taskDic[key].taskCount > 0;

                    }
                    break;
            }
        }

        return false;
    }

    private void ChangeTask(string code)
    {
        if (taskDic[code].taskCount > 0)
        {
            taskDic[code].taskCount--;
            OnRefreshTask.Invoke(taskDic[code]);

            // Boss tasks are left out of the progress update. With totals 10 and 20 and remaining
            // 5 and 10, progress is 1 − 15/30 = 0.5.
            if (code != "57" && code != "58")
            {
                float total = 0;
                float total2 = 0;
                foreach (var item in taskDic)
                {
                    total += item.Value.taskCount;
                    total2 += item.Value.taskCount_total;
                }
                TaskProcessEvent.Invoke(1 - (total / total2));
            }

        }
        // Runs even when the count was already zero, so completion is rechecked on every submit.
        CheckTask();
    }


    /// <summary>
    /// 加积分
    /// </summary>
    /// <param name="score"></param>
    public void AddIntegeral(float score)
    {
        // The cast drops the fractional part, so a score of 12.7 adds 12.
        integeral += (int)score;

        OnRefreshIntegeral.Invoke(integeral);

        if (taskDic.Count == 0)
        {
            // A level with no tasks reports progress as score over the one-star target, e.g.
            // 150/300 = 0.5.
            TaskProcessEvent.Invoke((float)integeral / targetIntegrals[0]);
        }
        CheckTask();
    }

    private void CheckTask()
    {
        if (IsComplete)
            return;

        // Completion needs both the one-star score and every task count at zero.
        if (integeral >= targetIntegrals[0])
        {
            if (taskDic.All(item => item.Value.taskCount <= 0))
            {
                ts = TaskState.COMPLETE;
                IsComplete = true;

                // A level can be flagged complete without the event: on a timed level with no
                // tasks and time left, IsOver is false.
                if (IsOver())
                {
                    OnCompleteTask.Invoke(this);
                    PasueTask();
                }
            }
        }
    }

    public bool IsOver()
    {
        if (IsLimitOver || IsComplete)
        {
            // The level ends for step levels, for levels with tasks, or when the limit is exactly
            // 0.
            if (limitType == 1 || taskDic.Count != 0 || limitNum == 0)
            {
                return true;
            }
        }

        return false;
    }
}
