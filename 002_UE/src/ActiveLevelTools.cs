/*
 * Builds, parses and stores the string keys for activity stages, laid out as
 * ac_{role+1}_{map+1}_{stage}. From those keys it derives the DataEncryption keys that hold
 * last-played stages, star-lock progress and lock-unlock values. The static MapIdForActive and
 * RoleIdForActive hold the current 0-based map and role, and ActiveLevelNow reads them, so they
 * must be set before keys are built. Neighbour stages are found by parsing a key with
 * CommonTools.GetTheLevel and stepping the stage across map boundaries. The class also holds
 * shared UI helpers: a coroutine that reveals stage buttons one by one, two popups that reuse a
 * live instance or create one under the canvas, and the current activity data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 关卡活动的键值的工具
/// </summary>
public class ActiveLevelTools
{
    /// <summary>
    /// 判断当前场景是否为活动场景----防止错误
    /// </summary>
    public static bool IsThisScenceForActive
    {
        // True only while CommonTools judges the open scene to be SceneManager.ActivityLevel;
        // OpenLevelAni checks it before touching the activity role icon.
        get { return CommonTools.IsThisSceneIsNeed(SceneManager.ActivityLevel); }
    }

    /// <summary>
    /// 活动关卡里面的描述的key值的字段
    /// </summary>
    public const string KeyForActiveTip = "ac";

    /// <summary>
    /// 每个信息键值的间隔符
    /// </summary>
    public const char CharForActive = '_';

    /// <summary>
    /// 每张地图含有的最大的关卡数量
    /// </summary>
    public const int MaxActiveLevel = 9;

    /// <summary>
    /// 最大地图数量
    /// </summary>
    public const int MaxMapId = 4;

    /// <summary>
    /// 地图之间的距离
    /// </summary>
    public const float DistanceBetweenMap = 10f;

    /// <summary>
    /// 普通的关卡背景
    /// </summary>
    public const string NormalLevelBackName = "btn_stage_traverse_A";

    /// <summary>
    /// 上锁的关卡的背景
    /// </summary>
    public const string LockLevelBackName = "btn_stage_untrodden_A";

    /// <summary>
    /// 能通过的关卡的名字
    /// </summary>
    public const string ClearLevelBackName = "btn_stage_cleared_A";

    //活动信息的

    /// <summary>
    /// 第一行关卡锁的提示信息
    /// </summary>
    public const string TipForStarsLockLevel = "label_howto";

    /// <summary>
    /// 活动使用关卡锁的提示信息
    /// </summary>
    public const string TipForUseStarsLevel = "label_howto";

    /// <summary>
    /// 其他行关卡锁的提示信息
    /// </summary>
    public const string TipForChangeTheNextStarsLevel = "event_instruction_text00";

    /// <summary>
    /// 突破阶段其它行的关卡锁的信息提示
    /// </summary>
    public const string TipForChangeForHardUpNextStarsLevel = "event_instruction_text01";

    /// <summary>
    /// 用于保存活动最后一次游戏的所在的关卡
    /// </summary>
    public const string KeyForTheMapLevelLastGame = "ActiveMapLevelLastGame";

    /// <summary>
    /// 长按需要保存的最后游戏的关卡
    /// </summary>
    public const string KeyForTheMapLevelLastGameForLinghting = "MapLevelLastGameForLinghting_Active";

    /// <summary>
    /// 已经保存最后一次的游戏的关卡
    /// </summary>
    public const string KeyForHadMoveToTheMapLevelLastGameForLinghting = "KeyForHadMoveToTheMapLevelLastGameForLinghting_Active";

    /// <summary>
    /// 锁的状态的key值------  keyForTheLockLevel   星星锁的解锁状态的key---------长按某行的关卡能到达的最大的数量
    /// </summary>
    public const string KeyForTheStarLock = "ActivekeyForTheStarLock_";

    /// <summary>
    /// star1_梦境01_1_6_modeState，同一关卡第二次也要显示锁图标，
    /// </summary>
    public const string KeyForTheStarHadLockForActive = "ActiveKeyForStarHadLock_";

    #region 全场景需要的修改静态变量

    /// <summary>
    /// 地图的id--------地图的编号
    /// </summary>
    public static int MapIdForActive = 0;

    /// <summary>
    /// 是否发生过战斗--------仅仅用于地图界面的选择
    /// </summary>
    public static bool IsHadFight = false;

    /// <summary>
    /// 角色的id
    /// </summary>
    public static int RoleIdForActive = 0;

    /// <summary>
    /// Backing field for ActiveInfo; it stays null until the setter assigns it, because the getter
    /// never writes to it.
    /// </summary>
    private static NetAllActiveInfo activeInfo;

    #endregion

    #region 获取下一个关卡，上一个关卡，所在的上一个关卡

    /// <summary>
    /// 这张地图的第一个关卡
    /// </summary>
    /// <returns></returns>
    public static string ActiveFirstLevel()
    {
        // Stage 1 of the current role and map; with role 0 and map 2 this gives "ac_1_3_1". It is
        // also the default value for the stored last-level slots below.
        return ActiveLevelNow(1);
    }

    /// <summary>
    /// 当前的关卡的键值，通过获取角色，副本地图的ID和当前关卡的ID来进行获取
    /// </summary>
    /// <param name="index">关卡ID</param>
    /// <returns></returns>
    public static string ActiveLevelNow(object index)
    {
        // An index whose text CommonTools.ContainsNonDigit flags falls back to stage 1; any other
        // index is appended as its text, unchanged.
        if (CommonTools.ContainsNonDigit(index.ToString())) index = 1;
        var str = new StringBuilder();
        // Role and map are held 0-based but written 1-based: RoleIdForActive 0, MapIdForActive 2
        // and index 5 give "ac_1_3_5".
        str.Append(KeyForActiveTip).Append(CharForActive).Append(RoleIdForActive + 1).Append(CharForActive).Append(MapIdForActive + 1).Append(CharForActive).Append(index);

        return str.ToString();
    }

    /// <summary>
    /// 获取当前角色mapIndex地图的关卡的键值，这个主要用于活动才会使用
    /// </summary>
    /// <param name="mapIndex"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string ActiveLevelNow(int mapIndex, object index)
    {
        if (CommonTools.ContainsNonDigit(index.ToString())) index = 1;
        var str = new StringBuilder();
        // Same layout as the overload above, but the map comes from the 0-based mapIndex argument
        // instead of MapIdForActive; mapIndex 0 and index 1 give "ac_{role+1}_1_1".
        str.Append(KeyForActiveTip).Append(CharForActive).Append(RoleIdForActive + 1).Append(CharForActive)
            .Append(mapIndex + 1).Append(CharForActive).Append(index);

        return str.ToString();
    }

    /// <summary>
    /// 当前的关卡的下一个关卡
    /// </summary>
    /// <param name="level">当前的关卡的ID</param>
    /// <returns></returns>
    public static string GetTheNextLevel(string level)
    {
        // The parsed vector is used with z as the role part, y as the map part and x as the stage
        // part, all 1-based, the same order newKey is rebuilt in below.
        var theVector3 = CommonTools.GetTheLevel(level);

        var x = theVector3.x + 1;

        float thenumberToChange;
        // Stage 9 (MaxActiveLevel) rolls over to stage 1 of the next map: "ac_1_2_9" becomes
        // "ac_1_3_1", while "ac_1_2_3" becomes "ac_1_2_4".
        if (theVector3.x >= MaxActiveLevel)
        {
            // On map 4 (MaxMapId) the last stage has no successor, so the input key is returned
            // unchanged; callers can detect the end by comparing result and input.
            if (theVector3.y >= MaxMapId) return level;
            x = 1;
            thenumberToChange = theVector3.y + 1;
        }
        else
        {
            thenumberToChange = theVector3.y;
        }

        // The float parts go through their default string conversion, so whole values print
        // without decimals and the key has the same shape as those from ActiveLevelNow.
        var newKey = KeyForActiveTip + CharForActive + theVector3.z + CharForActive + thenumberToChange + CharForActive + x;

        return newKey;
    }

    /// <summary>
    /// 当前的关卡的上一个关卡的键值
    /// </summary>
    /// <param name="level">当前的关卡的键值</param>
    /// <returns></returns>
    public static string GetTheUpLevel(string level)
    {
        var theVector3 = CommonTools.GetTheLevel(level);

        var x = theVector3.x - 1;

        float thenumberToChange;
        // Stage 1 steps back to stage 9 of the previous map; on the first map (y is 1-based) the
        // same key is returned unchanged.
        if (Mathf.Abs(theVector3.x - 1) <= 0f)
        {
            if (theVector3.y <= 1f) return level;
            x = MaxActiveLevel;
            thenumberToChange = theVector3.y - 1;
        }
        else
        {
            thenumberToChange = theVector3.y;
        }

        // "ac_1_3_1" gives "ac_1_2_9" and "ac_1_3_4" gives "ac_1_3_3"; the role part is copied
        // unchanged.
        var newKey = KeyForActiveTip + CharForActive + theVector3.z + CharForActive + thenumberToChange + CharForActive + x;

        return newKey;
    }

    /// <summary>
    /// 判断名字是否为活动关卡的名字-----通过是否求有活动的关卡前缀来进行判断
    /// </summary>
    public static bool IsTheLevelActive(string level)
    {
        // This is a substring test, so any name containing "ac" anywhere counts, not only keys
        // that begin with it.
        return level.Contains(KeyForActiveTip);
    }

    /// <summary>
    /// 获取上一次打的关卡的键值--------那么就获取第一关
    /// </summary>
    public static string GetLastLevel()
    {
        // With nothing saved yet, the value defaults to stage 1 of the map currently held in
        // MapIdForActive.
        var level = DataEncryption.Get(KeyForTheMapLevelLastGame, ActiveFirstLevel());
        //防止修改角色出现bug---------修改角色重新打开游戏退出到关卡界面 
        if (CommonTools.GetTheLevel(level).z - 1 != RoleIdForActive) level = ActiveLevelNow(0, 1);
        // If the saved key's role part minus 1 differs from RoleIdForActive, stage 1 of the first
        // map (index 0) is returned instead of the saved key.
        return level;
    }

    /// <summary>
    /// 保存关卡
    /// </summary>
    /// <param name="lastLevel"></param>
    public static void SetTheLastLevel(string lastLevel)
    {
        // Overwrites the one slot that GetLastLevel reads; the value is stored without any format
        // check.
        DataEncryption.Set(KeyForTheMapLevelLastGame, lastLevel);
    }

    /// <summary>
    /// 准备长按保存第几个关卡为关卡最后的关卡
    /// </summary>
    /// <param name="level"></param>
    public static void SetThePrepareLastLevel(string level)
    {
        // A separate slot from the last-played key; GetThePrepareLastLevel reads it back with the
        // current map's first stage as default.
        DataEncryption.Set(KeyForTheMapLevelLastGameForLinghting, level);
    }

    /// <summary>
    /// 获取当前长按的能够到达的最大的关卡的数量
    /// </summary>
    /// <returns></returns>
    public static string GetThePrepareLastLevel()
    {
        return DataEncryption.Get(KeyForTheMapLevelLastGameForLinghting, ActiveFirstLevel());
    }

    /// <summary>
    /// 保存地图已经传送之后将关卡设置为
    /// </summary>
    /// <param name="level"></param>
    public static void SetTheLevelHadMovetoPrepareLastLevel(string level)
    {
        // A third independent slot, read by GetTheLevelHadMovetoPrepareLastLevel with the same
        // first-stage default.
        DataEncryption.Set(KeyForHadMoveToTheMapLevelLastGameForLinghting, level);
    }

    /// <summary>
    /// 返回一个已经传送后的最后的关卡值
    /// </summary>
    /// <returns></returns>
    public static string GetTheLevelHadMovetoPrepareLastLevel()
    {
        return DataEncryption.Get(KeyForHadMoveToTheMapLevelLastGameForLinghting, ActiveFirstLevel());
    }

    /// <summary>
    /// 获取当前关卡的数量-------需要减去1来获取真实的当前关卡的数量
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetTheActivePlayLevel(string level)
    {
        // Returns the text after the last '_': "ac_1_3_5" gives "5", and a string with no '_'
        // comes back whole.
        var currentlevel = level.Split(CharForActive);

        //此时关卡的名字就是从1开始的,
        return currentlevel[currentlevel.Length - 1];
    }

    #endregion

    #region 星星锁的保存

    /// <summary>
    /// 星星锁的保存的key值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetThekeyForStarLock(string level)
    {
        // Prefix plus the full level key, e.g. "ActivekeyForTheStarLock_ac_1_3_5". Because the
        // stage part is kept, each stage gets its own entry, unlike the had-lock key below.
        return KeyForTheStarLock + level;
    }

    /// <summary>
    /// 获取当前关卡是否被解锁
    /// </summary>
    /// <param name="level"></param>
    /// <param name="lockName"></param>
    /// <returns></returns>
    public static string GetKeyForHadUnlockedTheStar(string level = null, string lockName = null)
    {
        // The result is "ActiveKeyForStarHadLock_" + every part of the level key except the stage,
        // joined without separators, + lockName. Level "ac_1_3_5" with lock "L" gives
        // "ActiveKeyForStarHadLock_ac13L", so all stages of one map sharing a lock map to one key.
        var lastpart = new StringBuilder();

        if (string.IsNullOrEmpty(level))
        {
            // With neither argument set, only the bare prefix is returned.
            if (string.IsNullOrEmpty(lockName)) return KeyForTheStarHadLockForActive;

            // The level comes from the first lock config row with this lock name. If no row
            // matches, level stays null and the key is the prefix plus lockName alone.
            var conLevel = CSVDataInfo.ActiveStarsLockForLevel.FirstOrDefault(l => l.KeyLockName == lockName);
            if (conLevel != null) level = conLevel.Level;

            if (level != null)
            {
                var levelParts = level.Split(CharForActive);
                for (var i = 0; i < levelParts.Length - 1; i++)
                {
                    lastpart.Append(levelParts[i]);
                }
            }
        }
        else
        {
            var levelParts = level.Split(CharForActive);
            for (var i = 0; i < levelParts.Length - 1; i++)
            {
                lastpart.Append(levelParts[i]);
            }

            // With no lock name, the lock is looked up by the exact level key. A level with no
            // lock row yields the prefix plus the role and map parts, with no lock name.
            if (string.IsNullOrEmpty(lockName))
            {
                var thisLockConfig = CSVDataInfo.ActiveStarsLockForLevel.FirstOrDefault(l => l.Level == level);

                if (thisLockConfig == null) return KeyForTheStarHadLockForActive + lastpart;

                lockName = thisLockConfig.KeyLockName;
            }
        }

        lastpart.Append(lockName);

        return KeyForTheStarHadLockForActive + lastpart;
    }

    /// <summary>
    /// 获取下一个关卡和保存key值
    /// </summary>
    /// <param name="lockName"></param>
    public static void GetTheNextLevelOfLock(string lockName, out string nextlevel, out string key)
    {
        // Builds the same key as GetKeyForHadUnlockedTheStar(null, lockName). It also returns the
        // lock's configured level, or an empty string when no row has this lock name.
        var lastpart = new StringBuilder();

        var thisLockConfig = CSVDataInfo.ActiveStarsLockForLevel.FirstOrDefault(l => l.KeyLockName == lockName);

        var thisLevel = string.Empty;
        if (thisLockConfig != null)
        {
            thisLevel = thisLockConfig.Level;
            var levelParts = thisLevel.Split(CharForActive);
            for (var i = 0; i <  levelParts.Length-1; i++)
            {
                lastpart.Append(levelParts[i]);
            }
        }

        lastpart.Append(lockName);
        nextlevel = thisLevel;
        key = KeyForTheStarHadLockForActive + lastpart;
    }

    /// <summary>
    /// 根据名字获取当前关卡的传送的信息
    /// </summary>
    /// <param name="lockName"></param>
    /// <returns></returns>
    public static Vector3 GetLevelFromStarLock(string lockName)
    {
        // Returns the parsed vector of the lock's configured level, or Vector3.zero when no config
        // row has this lock name.
        string levelWillSkip;
        //这个关卡里面还存在着这个主线的锁
        var thisLockConfig = CSVDataInfo.ActiveStarsLockForLevel.FirstOrDefault(l => l.KeyLockName == lockName);
        if (thisLockConfig != null)
        {
            levelWillSkip = thisLockConfig.Level;
        }
        else
        {
            return Vector3.zero;
        }

        //获取这个关卡的信息
        return CommonTools.GetTheLevel(levelWillSkip);
    }
    #endregion

    #region 公共的动画方法

    /// <summary>
    /// 打开关卡动画
    /// </summary>
    /// <param name="transList"></param>
    /// <returns></returns>
    public static IEnumerator OpenLevelAni(List<Transform> transList)
    {
        // Coroutine, so it must be run with StartCoroutine. Buttons are switched on in list order,
        // one every 0.1 s with the particle effect after each wait, so 9 buttons take about 0.9 s
        // before the role icon is set up.
        SoundControl.Instance.PlaySound(SoundControl.SM01_040_SE, SoundControl.BaseSoundVolumeNum);
        var count = transList.Count;


        for (var i = 0; i < count; i++)
        {
            transList[i].gameObject.SetActive(true);

            //这里的时间很重要，控制整个的过渡动画的播放的时间
            yield return new WaitForSeconds(0.1f);

            //每一个地图的位置都会有着总体的位置--------播放每个关卡的时候的特效
            CommonTools.PlayTheParticl(transList[i], CommonTools.EffectLevelButtonForOpenName);
        }

        //需要设置等待的动作
        yield return new WaitForEndOfFrame();

        //播放这张地图上的角色现在在的位置
        if (IsThisScenceForActive && RoleIconInMapManagerForTheActive.Instance != null)
            RoleIconInMapManagerForTheActive.Instance.Init();
    }

    #endregion
    #region   提供的show----tip

    /// <summary>
    /// 获取物品提示界面
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="objectIcon"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForGetObject(string tipsName, string description, string sureText, string[] objectIcon, [CanBeNull]UnityAction sureAction)
    {
        // Reuses the live popup when one exists; otherwise it creates the popup under the canvas
        // from the named resource. Either way Init receives the same arguments.
        if (TipsForShowTheTeach.Instance == null)
        {
            var canvas = CommonTools.GetTheCanvas();
            var tran = canvas.transform;

            var teach = ResourceManager.CreateAndSetTheUi<TipsForShowTheTeach>(tran, "Active_TipsForTheTaskThisMapmode", 25);
            teach.Init(tipsName, description, sureText, objectIcon, sureAction);
            return;
        }
        TipsForShowTheTeach.Instance.Init(tipsName, description, sureText, objectIcon, sureAction);
    }

    /// <summary>
    /// 关卡解锁界面
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="objectIcon"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForShowOpenTheNext(string tipsName, string description, string sureText, string[] objectIcon, [CanBeNull]UnityAction sureAction)
    {
        // Same reuse-or-create pattern, here for the popup that announces the next line of stages.
        if (TipsForShowOpenTheNext.Instance == null)
        {
            var canvas = CommonTools.GetTheCanvas();
            var tran = canvas.transform;

            var teach = ResourceManager.CreateAndSetTheUi<TipsForShowOpenTheNext>(tran, "Active_TipsForOpenNextLineLevel");
            teach.Init(tipsName, description, sureText, objectIcon, sureAction);
            return;
        }
        TipsForShowOpenTheNext.Instance.Init(tipsName, description, sureText, objectIcon, sureAction);
    }

    #endregion
    #region  活动场景

    /// <summary>
    /// 存储着活动信息
    /// </summary>
    public static NetAllActiveInfo ActiveInfo
    {
        get
        {
            // When nothing has been assigned, each read builds a new object with fixed contents
            // and does not keep it. Changes made to that returned object are therefore lost; data
            // only persists once it is assigned through the setter.
            if (activeInfo != null)
                return activeInfo;
            var info = new NetAllActiveInfo
            {
                activeNum = 2,
                actives = new List<NetActiveInfo> { new NetActiveInfo { activeType = 1, configId = "yamei tiaohan", details = string.Empty, endTime = 1000000, id = 10000, startTime = 10000 } }
            };
            return info;
        }
        set { activeInfo = value; }
    }

    /// <summary>
    /// 当前使用的活动
    /// </summary>
    public static NetActiveInfo CurrentActiveInfo { get; set; }

    #endregion

    /// <summary>
    /// 判断当前关卡是否已经存储已经获得的锁-------------这里就是保存普通锁的问题，是否需要保存当前的这个锁的状态
    /// </summary>
    /// <param name="myOpenLevel"></param>
    /// <returns></returns>
    public static bool IsTheLevelHadGotTheKey(string myOpenLevel)
    {
        //判断是不是上一行的点开的
        var thelevel = CommonTools.GetTheLevel(myOpenLevel);

        // The had-lock key is shared by every stage of this map under the level's lock (see
        // GetKeyForHadUnlockedTheStar). Its stored number, -1 when unset, is compared with this
        // stage.
        var keyForPlayedMaxLevel = GetKeyForHadUnlockedTheStar(myOpenLevel);

        var levelForGet = DataEncryption.Get(keyForPlayedMaxLevel, -1);

        Debug.Log(myOpenLevel + " ====================" + levelForGet + "******************" + thelevel.x + "////////////////" + (levelForGet > thelevel.x));
        // A stored value above the stage number counts as unlocked: stored 5 passes stages 1 to 4
        // but not stage 5.
        if (levelForGet > thelevel.x)
        {
            return true;
        }
        //判断是不是这个是曾经解锁的星星锁进入的在这里使用x数值比较的原因是碰了其他的星星---来到本行的一些关卡
        var canOpen = CommonTools.GetTheInfoOfLevel(myOpenLevel) > 0;
        // Otherwise the stage needs both a positive CommonTools.GetTheInfoOfLevel result and a
        // positive value under its own per-stage star-lock key.
        var ishaveGotTheKey = DataEncryption.Get(GetThekeyForStarLock(myOpenLevel), 0) > 0;

        var isGotKey = canOpen && ishaveGotTheKey;
        Debug.Log(myOpenLevel + " ====================" + levelForGet + "******************" + thelevel.x + "////////////////********" + isGotKey);
        return isGotKey;
    }

    /// <summary>
    /// 去掉字符串中的空格
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string IsStringContSpace(string str)
    {
        // Only the plain space character is removed, and the input comes back as is when it has
        // none. Lock names from the config pass through here before keys are built from them.
        if (!str.Contains(" ")) return str;
        return str.Replace(" ",string.Empty);
    }
}
