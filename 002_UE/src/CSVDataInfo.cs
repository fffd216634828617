/*
 * Holds the game's configuration tables as static lists, each filled from a CSV resource by
 * CSVReader.LoadCSV. The static constructor calls inIt, so the first use of any static member runs
 * loadDateFormCSV, and the isLoaded flag keeps later inIt calls from loading again. Most tables
 * are read straight through public fields or read-only properties. Language looks up a text row
 * and turns escaped line breaks into real ones, and GetMapInfo picks one element column of the map
 * table by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CSVDataInfo
{
    /// <summary>
    /// Runs before any static member is used, so every table below is already loaded when a caller
    /// first reads it.
    /// </summary>
    static CSVDataInfo()
    {
        CSVDataInfo.inIt();
    }

    /// <summary>
    /// These read-only properties return the loaded list itself, so a change to its items is seen
    /// by every reader.
    /// </summary>
    public static List<ScoreRule> RemoveScores
    {
        get
        {
            return CSVDataInfo.removeScores;
        }
    }

    public static List<LvlInfo> LvlInfo
    {
        get
        {
            return CSVDataInfo.lvlInfo;
        }
    }

    public static List<Map_Mode> MapMode
    {
        get
        {
            return CSVDataInfo.map_mode;
        }
    }

    public static List<ElementInfo> EleInfo
    {
        get
        {
            return CSVDataInfo.eleInfo;
        }
    }

    public static List<ElementRelationInfo> EleRelationInfo
    {
        get
        {
            return CSVDataInfo.eleRelationInfo;
        }
    }

    /// <summary>
    /// These auto-properties have public setters, and loadDateFormCSV assigns them the same way as
    /// the other tables.
    /// </summary>
    public static List<ToolsPurchaseInfo> ToolsPurchaseInfo { get; set; }

    public static List<CollecTextureInformation> CollecTextureInfo { get; set; }

    public static List<CollectionForOthersInformation> CollectionForOthersInformation { get; set; }

    public static string Language(int index)
    {
        // Always reads the Chinese column of the row at index. An index outside the list makes the
        // List indexer throw.
        return CSVDataInfo.SetNextLine(CSVDataInfo._languageInfos[index].Chinese);
    }

    //判断是否换行
    public static string SetNextLine(string str)
    {
        // Turns each two-character sequence of backslash and n in the CSV text into a real
        // newline. For example, the cell text a\nb becomes a, a line break, then b.
        return str.Replace("\\n", "\n");
    }

    public static void inIt()
    {
        // Guard so a repeated public call does not reload the tables and replace the lists already
        // handed out.
        if (CSVDataInfo.isLoaded)
        {
            return;
        }
        CSVDataInfo.loadDateFormCSV();
    }

    private static void loadDateFormCSV()
    {
        //去除得星选项
        CSVDataInfo.removeScores = CSVReader.LoadCSV<ScoreRule>("mapInfo/scoreRule");
        //动物等级
        CSVDataInfo.lvlInfo = CSVReader.LoadCSV<LvlInfo>("mapInfo/lvlInfo");
        //地图id情况
        CSVDataInfo.map_mode = CSVReader.LoadCSV<Map_Mode>("mapInfo/map_mode");
        //元素个数情况
        CSVDataInfo.eleInfo = CSVReader.LoadCSV<ElementInfo>("mapInfo/elementInfo");
        //元素出现概率
        CSVDataInfo.eleRelationInfo = CSVReader.LoadCSV<ElementRelationInfo>("mapInfo/elementRelationInfo");
        //语言
        CSVDataInfo._languageInfos = CSVReader.LoadCSV<TextInfo>("TextInfo/textInfo");
        //道具购买数量，价格
        CSVDataInfo.ToolsPurchaseInfo = CSVReader.LoadCSV<ToolsPurchaseInfo>("mapInfo/ToolsPurchaseInfo");
        //图鉴
        CSVDataInfo.CollecTextureInfo = CSVReader.LoadCSV<CollecTextureInformation>("mapInfo/CollecTextureInformation");
        //活动三选一
        CSVDataInfo.CollectionForOthersInformation = CSVReader.LoadCSV<CollectionForOthersInformation>("mapInfo/CollectionForOthersInformation");
        //过关奖励三选一信息可随机
        CSVDataInfo.GiftBoxAfterLevelInfor = CSVReader.LoadCSV<GiftBoxAfterLevelInformation>("mapInfo/GiftBoxAfterLevelInformation");
        //扔剩余物品后的奖励
        CSVDataInfo.ActiveGiftAfterThrow = CSVReader.LoadCSV<ActiveGiftAfterThrowTheSmallMap>("mapInfo/ActiveGiftAfterThrowTheSmallMap");
        //普通关卡能触发活动信息 
        CSVDataInfo.ActivityMapInfor = CSVReader.LoadCSV<ActivityMapInformation>("mapInfo/ActivityMapInformation");
        //根据活动关卡解锁 三星
        CSVDataInfo.ActiveStarsLockForLevel = CSVReader.LoadCSV<ActiveStarsLockForTheLevel>("mapInfo/ActiveStarsLockForTheLevel");
        //解释的实际作用
        CSVDataInfo.skillsDoc = CSVReader.LoadCSV<ExplainSkills>("mapInfo/ExplainSkills");
        //名称随着语言变化
        CSVDataInfo.roleNames = CSVReader.LoadCSV<RoleNamesInfo>("mapInfo/RoleNames");
        CSVDataInfo.roleAnims = CSVReader.LoadCSV<RoleAnims>("mapInfo/RoleAnims");
        // 敏感词库
        CSVDataInfo.wordFilterInfos = CSVReader.LoadCSV<WordFilterInfo>("WordFilterInfo/WordFilterInfo");
        //购买道具 和 当前功能文字
        CSVDataInfo.GetShopMsg();
        //限时商店文字
        CSVDataInfo.GetTimesShopMsg();
        //引导下的对话内容
        CSVDataInfo.TalkMsgList = CSVReader.LoadCSV<GuidAllTalkInfo>("mapInfo/TalkMsg");
        //引导控制消息
        CSVDataInfo.LeadMsgList = CSVReader.LoadCSV<LeadTalkAllMsgInfo>("mapInfo/LeadCtrlMsg");
        //任务消息
        CSVDataInfo.AllMissionInfo = CSVReader.LoadCSV<MissionInfo>("mapInfo/MissionMsg");
        //变化物品消息
        CSVDataInfo.AllChangeInfo = CSVReader.LoadCSV<ChangeThingInfo>("mapInfo/ChangeThingMsg");

        //修复
        CommonTools.FixBrokenWord();
        // Set only after every table and both shop texts are loaded and FixBrokenWord has run. If
        // any load throws, the flag stays false and a later inIt call starts over.
        CSVDataInfo.isLoaded = true;
    }

    /// <summary>
    /// Public so the shop texts can be reloaded on their own. Each call replaces ShopMsgInfos with
    /// a new list read from the ShopMsgAndroid resource.
    /// </summary>
    public static void GetShopMsg()
    {
        CSVDataInfo.ShopMsgInfos = CSVReader.LoadCSV<ShopMsgInfo>("mapInfo/ShopMsgAndroid");
    }

    /// <summary>
    /// Each call replaces TimeShopMsgInfos with a new list read from the TimeShopMsg resource.
    /// </summary>
    public static void GetTimesShopMsg()
    {
        CSVDataInfo.TimeShopMsgInfos = CSVReader.LoadCSV<TimeShopItem>("mapInfo/TimeShopMsg");
    }

    private static List<ScoreRule> removeScores;

    private static List<LvlInfo> lvlInfo;

    private static List<Map_Mode> map_mode;

    private static List<ElementInfo> eleInfo;

    private static List<ElementRelationInfo> eleRelationInfo;

    private static List<TextInfo> _languageInfos;

    //活动三选一
    public static List<GiftBoxAfterLevelInformation> GiftBoxAfterLevelInfor;

    //根据活动关卡id 三选一
    public static List<ActivityMapInformation> ActivityMapInfor;

    public static List<ActiveStarsLockForTheLevel> ActiveStarsLockForLevel;

    public static List<ActiveTeachInformationIn> ActiveTeachInfo;

    public static List<ActiveGiftAfterThrowTheSmallMap> ActiveGiftAfterThrow;

    /// <summary>
    /// 0 中文
    /// </summary>
    public static int LanaguageType = 0;

    //技能说明
    public static List<ExplainSkills> skillsDoc = new List<ExplainSkills>();
    public static List<RoleNamesInfo> roleNames = new List<RoleNamesInfo>();
    public static List<RoleAnims> roleAnims = new List<RoleAnims>();

    /// <summary>
    /// The empty lists created here are discarded when loadDateFormCSV assigns the loaded ones.
    /// </summary>
    public static List<ShopMsgInfo> ShopMsgInfos = new List<ShopMsgInfo>();

    public static List<TimeShopItem> TimeShopMsgInfos = new List<TimeShopItem>();

    public static List<GuidAllTalkInfo> TalkMsgList = new List<GuidAllTalkInfo>();

    public static List<LeadTalkAllMsgInfo> LeadMsgList = new List<LeadTalkAllMsgInfo>();

    public static List<MissionInfo> AllMissionInfo = new List<MissionInfo>();

    public static List<ChangeThingInfo> AllChangeInfo = new List<ChangeThingInfo>();

    public static List<WordFilterInfo> wordFilterInfos = new List<WordFilterInfo>();

    private static bool isLoaded;

    private static Dictionary<string, int> uw;

    /// <summary>
    /// 普通关卡的地图: the element{level} column of every map_mode row, in row order.
    /// </summary>
    public static List<string> GetMapInfo(int level)
    {
        // Looks up the public field named element followed by the level, so level 3 reads field
        // element3 of each row. If no such field exists, GetField returns null and GetValue throws
        // on the first row.
        System.Reflection.FieldInfo column = typeof(Map_Mode).GetField("element" + level);
        List<string> ele = new List<string>();
        // An empty map_mode table gives an empty list. Otherwise the result has one entry per row,
        // in row order.
        for (int i = 0; i < map_mode.Count; i++)
        {
            // The cast needs the field to hold a string, or null, which is added as is.
            ele.Add((string)column.GetValue(map_mode[i]));
        }
        return ele;
    }
}
