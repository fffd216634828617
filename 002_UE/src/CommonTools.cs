/*
 * Holds the game's shared static state and helpers. Persisted counters (jewels, tickets, cups,
 * energy, tools, mission and destruction tallies) are read and written through DataEncryption,
 * with defaults chosen per key. Role and level caches are built lazily and are rebuilt from
 * storage after writes or ReSetData. Box rewards are granted into storage first and shown by
 * popups later, and each popup's confirm callback either continues the caller's chain or converts
 * accumulated points through SureToShowTheLevelUpOrEnergyCollection. Most UI helpers reuse a
 * manager's Instance or create it under the shared canvas, and input is locked with CanNotPlayNow
 * while a reward popup is up and restored with CanPlayNow when the chain ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Events;
using JetBrains.Annotations;

///常用功能
public static class CommonTools
{
    public const string MaxLevelThisVersion = "120";

    //字体
    private const string ChineseFontName = "FZXBSJW";

    private const string NumberFontName = "FZXBSJW";

    //临时指引图片名
    private const string TapButtonTipIconName = "ac_mess_tap";

    //关卡蝴蝶位开启
    public const string KeyForButterflyLevelLock = "ButterflyForLevelLock_";

    /// <summary>
    /// 关卡信息在本地存储的key
    /// </summary>
    public const string KeyOfLevelInfo = "LevelInfo_";

    /// <summary>
    ///关卡本地存储的所有关卡key
    /// </summary>
    public const string KeyOfLevelNumber = "LevelNumber_";

    public const string KeyOfForCurLevelString = "KeyOfForCurLevelString_";

    /// <summary>
    /// 地图停留在上一次的大关的本地key
    /// </summary>
    public const string KeyForTheMapLevelLastGameForLinghting = "MapLevelLastGameForLinghting";

    /// <summary>
    /// 地图停留在上一次的大关的本地key
    /// </summary>
    public const string KeyForHadMoveToTheMapLevelLastGameForLinghting = "KeyForHadMoveToTheMapLevelLastGameForLinghting";

    /// <summary>
    /// 地图停留在上一次的大关的本地key
    /// </summary>
    public const string KeyForTheMapLevelLastGame = "MapLevelLastGame";

    /// <summary>
    /// 复制角色id的键值 
    /// </summary>
    public const string KeyOfCopyPlayerId = "KeyOfCopyPlayerId";

    /// <summary>
    /// 公告信息的展示与否
    /// </summary>
    public const string KeyOfIsShowNotice = "KeyOfIsShowNotice";

    /// <summary>
    /// 永生开启键
    /// </summary>
    public const string KeyForLifeForever = "ac_icon_lifeForever";

    /// <summary>
    /// 对话关卡信息里面分隔符
    /// </summary>
    public const char CharForTheLevelInfo = '@';

    /// <summary>
    /// 角色信息里面分隔符
    /// </summary>
    public const char CharForTheRoleInfo = '@';

    /// <summary>
    /// Separator between the main and branch parts of a level id such as "4_1". It also splits box
    /// reward strings, so GetTheLevel, BranchOverCount, GetBoxInfoList and GetStarBoxInfoList all
    /// depend on this one character.
    /// </summary>
    public const char CharForBranchLevel = '_';

    //通关背景名字
    public const string NormalLevelBackName = "btn_stage_traverse";

    //没通关背景名字
    public const string LockLevelBackName = "btn_stage_untrodden";

    //关卡完结特效
    public const string EffectNameWhenTapEndLevelButton = "eff-guanka-baoquan";

    //关卡正在执行特效
    public const string EffectForWaittingOfCurrentLevel = "eff-guanka-bianse";

    //关卡第一次开启
    public const string EffectNameWhenLevelButtonFirstOpen = "eff-guanka-baixing";

    //移动之前的第一个特效
    public const string EffectNameBeforeLevelMoveToButton = "eff-guanka-xin";

    //关卡开启
    public const string EffectLevelButtonForOpenName = "eff-guanka-feixing";

    //UI ,展示的时候的特效
    public const string EffectForShowTheUiTable = "eff_yumao";

    //防区信息展示的时候的特效
    public const string EffectForButtonShowTheUiTable = "eff_jiemiandaoju";

    //每种道具最大购买数量
    public const int MaxToolsPurchaseNum = 9;

    //UI移动时间
    public const float MoveTimeForUi = 0.4f;

    //单击响应时间
    public const float TimeOfOnClick = 0.15f;

    /// <summary>
    /// Default returned by GetTheCollectionNumber for JewelInformationKey when nothing has been
    /// stored yet, so a fresh save starts with 0 jewels.
    /// </summary>
    private const int DefaltJewelNums = 0;

    /// <summary>
    /// 宝石数量
    /// </summary>
    public const string JewelInformationKey = "JewelInformationKey_";

    
    /// <summary>
    /// Resolved on every read from the fifth entry of the collection table. Box reward code "10000"
    /// adds to the same entry, so tickets and that reward share one stored counter.
    /// </summary>
    public static string TicketInformationKey
    {
        get
        { 
            return CSVDataInfo.CollectionForOthersInformation[4].CollectionKeyForSetInfo;
        }
    }

    /// <summary>
    /// 奖杯数量
    /// </summary>
    public const string CupInformationKey = "CupInformationKey_";

    /// <summary>
    /// 所有获取到的奖杯数量
    /// </summary>
    public const string CupAllHadGetInformationKey = "CupAllHadGetInformationKey_";

    /// <summary>
    /// 体力上限
    /// </summary>
    public const int MaxEnegryNumber = 5;

    /// <summary>
    /// 失败扣除的体力
    /// </summary>
    public const int CutEnegryWhenLose = -1;

    /// <summary>
    /// 体力数值
    /// </summary>
    public const string EnegryInformationKey = "EnegryInformationKey_";

    /// <summary>
    /// Sprite name handed to the energy popup that SureToShowTheLevelUpOrEnergyCollection shows
    /// after converting points into one energy.
    /// </summary>
    public const string EnegryIconName = "icon_heart";

    /// <summary>
    /// 未获得的人物图片名
    /// </summary>
    public const string CharaectIconOfNotHad = "icon_chara_question";

    /// <summary>
    /// 上一次用的人物id
    /// </summary>
    public const string CharaectIconOfUseLastHeroUsed = "icon_chara_unknown";

    #region 角色相关信息的初始化

    /// <summary>
    /// 人物信息和等级信息key
    /// </summary>
    public const string KeyOfRoleInfo = "RoleHadGottenInfo_";

    public const string KeyOfRoleNameKey = "RoleHadGottenNameKey_";

    /// <summary>
    /// 每一个人物的信息键
    /// </summary>
    public const string SingleRoleNameKey = "HadGottenKeyForRole_";


    /// <summary>
    /// 第一次获得人物访问人物的等级的时间
    /// </summary>
    public const string RoleNameKeyForFirstGetRole = "GottenKeyForFirstGetRole_";

    /// <summary>
    /// Points consumed per conversion: SureToShowTheLevelUpOrEnergyCollection subtracts 24 from a
    /// collection counter each time it grants one energy or one level-up material, e.g. 30 stored
    /// points leave 6 after one pass.
    /// </summary>
    public const long LevelUpAndEnergyLimit = 24;//每一阶段升级的体力数量限制

    public const long RoleLevelForskillLimit = 2;//每一阶段技能点数增加数量限制

    /// <summary>
    /// 人物最高级别
    /// </summary>
    public const int RoleMaxLevel = 5;

    /// <summary>
    /// Stores the RoleId of the role chosen for play; GetTheCurrentChosenRoleInformation reads it
    /// back and falls back to role 0 when that role is not owned.
    /// </summary>
    public const string KeyForRoleHadChosen = "RoleInfoHadChosenName_";

    /// <summary>
    /// Holds a 1/0 flag for IsTheIconUseTheLastHero rather than a role id; any stored value other
    /// than 1 reads as false.
    /// </summary>
    public const string KeyForRoleIconHadChosen = "KeyForRoleIconHadChosenForLastHero";

    /// <summary>
    /// Holds the RoleId whose icon is shown on the map; written by SetTheCurrentChosenRoleIcon and
    /// read by GetTheCurrentChosenRoleIcon.
    /// </summary>
    public const string KeyForRoleIconUseNow = "KeyForRoleIconUseNow";

    #endregion

    #region 箱子信息初始化

    /// <summary>
    /// 箱子归属的key
    /// </summary>
    public const string KeyForBox = "BoxInLevel_";

    /// <summary>
    /// 地图上的礼物盒子图片名字
    /// </summary>
    public const string BoxIconName = "presentbox";

    /// <summary>
    /// 台历获取到的图片名
    /// </summary>
    public const string WallerompleteIcon = "ac_icon_wallpaper_complete";

    /// <summary>
    /// 壁纸里面的名字
    /// </summary>
    public const string WallerPaperName0 = "wallpaper";

    /// <summary>
    /// 壁纸里面的名字
    /// </summary>
    public const string WallerPaperName1 = "_complete";

    /// <summary>
    /// Suffix appended to a box key to form the flag for a collected box whose reward popup has not
    /// been shown yet; GetKeyForCollectionButNotShowTheGetAnimation builds that flag key.
    /// </summary>
    public const string KeyForNotShowTheGetAni = "_NotShowGetAnimation";
    /// <summary>
    /// Stored total read by AllLevelStarCount and reported to missions as type 16.
    /// </summary>
    public const string KeyForAllLevelCount = "AllLevelCount";

    /// <summary>
    /// Stored count read by BranchLevelCount and reported to missions as type 18.
    /// </summary>
    public const string KeyForBranchLevelCount = "BranchLevelCount";
    #endregion
    public static string PathForPrefabTexture = "Assets/Texture/girlTex/SMDTonhYongSuCai/Icon/";

    /// <summary>
    /// 游戏中使用的字颜色
    /// </summary>
    private static readonly Color TextColor = new Color(133,112,69, 255)/255f;

    /// <summary>
    /// 技能不能使用的时候的颜色控制
    /// </summary>
    public static Color DisableButtonColor = new Color(180, 180, 180, 255)/255f;

    public static Vector3 RoleLevelScaleVector3 = Vector3.one * 0.7f;

    public static Vector3 NormalLevelButtonVector3 = new Vector3(0.8f, 0.8f, 1);

    public static Vector3 LockLevelButtonVector3 = new Vector3(0.65f, 0.65f, 1);

    public static Transform EffectForWaittingTransform;

    /// <summary>
    /// Evaluated once, when the class is first touched, so it keeps the screen width of that moment
    /// even if the resolution later changes.
    /// </summary>
    public static Vector3 UiMoveVector3 = new Vector3(Screen.width+500, 0, 0);

    //宝石数
    private static long _jewel;

    //点券数
    private static long _ticket;

    /// <summary>
    /// Copy of the last value seen through Cup. Cup's getter rereads storage on each access and
    /// overwrites this field, so storage stays the source of the value.
    /// </summary>
    private static int _cup;

    private static int _allCup;

    /// <summary>
    /// 防止服务器不返回值来初始化体力
    /// </summary>
    static bool isInitEnergy = false;

    /// <summary>
    /// 临时的体力信息
    /// </summary>
    static int _curEnergy;

	/// <summary>
	/// 游戏语音内容解析
	/// </summary>
	public static List<GuidTalkMsgInfo> TalkMsgList;

	/// <summary>
	/// Replaced by GetLeadTalkMsg, which reloads the whole CSV on every call.
	/// </summary>
	public static List<LeadTalkMsgInfo> LeadTalkMsgList;

	/// <summary>
	/// 人物信息
	/// </summary>
	private static List<RoleInfo> _roleInfos = new List<RoleInfo>();

    /// <summary>
    /// 本的人物信息
    /// </summary>
    public static Dictionary<int, RoleInfo> _roleinfosDictionary = new Dictionary <int, RoleInfo>();

    /// <summary>
    /// 用于从本地列表中提取数据
    /// </summary>
    public static List<string> datasForRoleFromList = new List<string>();

    public static Vector3 ToolsUseTipsVector3 = new Vector3(0f, 210f, 0f);

    /// <summary>
    /// Default counts for tool slots 0–7. GetTheToolsNumInformation uses the entry as the fallback
    /// when a slot has no stored value, so a slot index of 8 or more has no default here.
    /// </summary>
    public static List<int> ToolsNum = new List<int>()
    {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0
    };

    /// <summary>
    /// 关卡 字典
    /// </summary>
    public static Dictionary<string, SelfLvlInfo> LevelPlaceDictionary = new Dictionary<string, SelfLvlInfo>();

    /// <summary>
    /// 关卡 盒子
    /// </summary>
    public static Dictionary<string, BoxOrigionOnMapManager> BoxPlaceDictionary = new Dictionary<string, BoxOrigionOnMapManager>();

    /// <summary>
    /// 关卡 蝴蝶
    /// </summary>
    public static Dictionary<string, LevelLockManager> ButterflyPlaceDictionary = new Dictionary<string, LevelLockManager>();

    /// <summary>
    /// 第一个关卡开启的蝴蝶位置
    /// </summary>
    public static Dictionary<string, LevelLockManagerForFirst> ButterflyForFirstPlaceDictionary = new Dictionary<string, LevelLockManagerForFirst>();

    /// <summary>
    /// 角色新获取的地图显示位置
    /// 
    /// </summary>
    public static Dictionary<string, RoleGetForNew> RoleGetForNewPlaceDictionary = new Dictionary<string, RoleGetForNew>();


    /// <summary>
    /// 对关卡信息进行转换
    /// </summary>
    private static Dictionary<string, string> _leveInfoDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Clears the role, level-info and box/level placement caches, so that the next access to
    /// RoleList, RoleinfosDictionary or LevelInfoDictionary rebuilds them from storage. The
    /// butterfly, first-butterfly and new-role placement dictionaries, the cached canvas and the
    /// session energy are left as they are.
    /// </summary>
    public static void ReSetData()
    {
        _roleInfos.Clear();
        _roleinfosDictionary.Clear();
        // datasForRoleFromList mirrors the stored role list that SetAllRoleInformationHadGotten
        // edits and rewrites. Clearing it is consistent only because the dictionary is cleared
        // above: the next RoleinfosDictionary access reloads both from storage together.
        datasForRoleFromList.Clear();
        _leveInfoDictionary.Clear();
        BoxPlaceDictionary.Clear();
        LevelPlaceDictionary.Clear();
    }

    /// <summary>
    /// 当前有按钮动画的UI界面
    /// </summary>
    public static bool DoesInTheUiShowAnimation = false;

    #region UI 通用控制信息

    /// <summary>
    /// 当前画布
    /// </summary>
    private static Canvas TheCanvas;

    /// <summary>
    /// 关闭当前UI方法
    /// </summary>
    private static UnityEvent _closeCurrentUiEvent = new UnityEvent();

    /// <summary>
    /// 地图被封印
    /// </summary>
    public static UnityEvent LockMapEvent = new UnityEvent();
    #endregion

    /// <summary>
    /// 是否永生
    /// </summary>
    public static bool IsLifeForEver;

    private static string chineseTxt;

    #region 人物信息

    public static long Jewel
    {
        get
        {
            // A debug build flag reports a fixed 500 jewels without reading storage; the setter
            // below still writes real values.
            if (ApkForDebugTest.NotCutenegryAndJewel)
            {
                return 500;
            }
            // The getter rereads storage on each access, using 0 as the default through
            // GetTheCollectionNumber.
            _jewel = GetTheCollectionNumber(JewelInformationKey);
            return _jewel;
        }
        set
        {
            _jewel = value;
            // The previous value is read before the write so the sound can reflect the direction
            // of change: 120 → 150 plays the gain sound, 150 → 120 the loss sound.
            var jewel = GetTheCollectionNumber(JewelInformationKey);
            DataEncryption.Set(JewelInformationKey, value);

            // In the start scene the value is stored silently, with no sound and no UI refresh,
            // because the screens below are not present there.
            if (IsThisSceneIsNeed(SceneManager.SceneStart))
            {
                return;
            }
            SoundControl.Instance.PlaySound(jewel < value ? "SM01_021_SE" : "SM01_022_SE", SoundControl.BaseSoundVolumeNum);
            // Each screen that displays jewels refreshes itself only if its Instance exists, so
            // the setter can be called from any scene.
            if (MapUiManager.Instance != null)
            {
                MapUiManager.Instance.SetTheJewelNum();
            }
            if (ToolsPurchseManager.Instance != null)
            {
                ToolsPurchseManager.Instance.RefreshTheJewel();
            }
            if (EnegryPurchaseManager.Instance != null)
            {
                EnegryPurchaseManager.Instance.RefreshTheJewel();
            }
            if(ToolsPurchaseShowGetUi.Instance != null)
            {
                ToolsPurchaseShowGetUi.Instance.RefreshTheJewel();
            }

            // The continue-game panel is refreshed only in the SceneLvMenber scene, even when its
            // Instance exists elsewhere.
            if (IsThisSceneIsNeed(SceneManager.SceneLvMenber) && ContinueGameUiManager.Instance != null)
            {
                ContinueGameUiManager.Instance.RefreshTheJewel();
            }
        }
    }

    public static long Ticket
    {
        get
        {
            // Reads the counter behind the collection table's fifth entry; unlike Jewel there is
            // no debug override.
            _ticket = GetTheCollectionNumber(TicketInformationKey);
            return _ticket;
        }
        set
        {
            // Unlike Jewel and Cup, setting tickets plays no sound and refreshes no UI.
            _ticket = value;
            DataEncryption.Set(TicketInformationKey, _ticket);
        }
    }

    public static int ClockInActive
    {
        get
        {
            // Plain stored int under a fixed key, 0 when never set.
            return DataEncryption.Get("ClockKey", 0);
        }
        set
        {
            DataEncryption.Set("ClockKey", value);
        }
    }

    public static int ClockInCount
    {
        get
        {
            // Plain stored int under a fixed key, 0 when never set.
            return DataEncryption.Get("ClockCountKey", 0);
        }
        set
        {
            DataEncryption.Set("ClockCountKey", value);
        }
    }

    public static int Cup
    {
        get
        {
            // Reread from storage on every access, defaulting to 0.
            _cup = GetTheCollectionNumber(CupInformationKey);
            return _cup;
        }
        set
        {
            _cup = value;
            // The old count is read before writing so both the AllCup increment and the sound
            // compare against it: 3 → 5 adds 2 to AllCup and plays the gain sound, 5 → 3 leaves
            // AllCup untouched and plays the loss sound.
            int cup = GetTheCollectionNumber(CupInformationKey);
            DataEncryption.Set(CupInformationKey, value);

            if (cup < value)
            {
                // Adds the gain to AllCup; AllCup also refuses any value lower than the one it holds.
                AllCup += value - cup;
            }
            // The start scene stores the value without sound or UI refresh.
            if (IsThisSceneIsNeed(SceneManager.SceneStart))
            {
                return;
            }
			SoundControl.Instance.PlaySound(cup < value ? "SM01_021_SE" : "SM01_022_SE", SoundControl.BaseSoundVolumeNum);
            // Only the map scene opens the cup purchase panel after the sound; other scenes stop
            // here.
            if (!IsThisSceneIsNeed(SceneManager.SceneMap))
            {
                return;
            }
            if (MapUiManager.Instance != null)
            {
                MapUiManager.Instance.ShowTheCupPurchse();
            }
        }
    }


    public static int AllCup
    {
        get
        {
            // Lifetime cup total, reread from storage on each access.
            _allCup = GetTheCollectionNumber(CupAllHadGetInformationKey);
            return _allCup;
        }
        set
        {
            // The total can only grow or stay: a value below the stored one is dropped, e.g.
            // stored 40 and set 35 keeps 40, while set 45 stores 45.
            int cup = GetTheCollectionNumber(CupAllHadGetInformationKey);
            if (cup > value)
            {
                return;
            }
            DataEncryption.Set(CupAllHadGetInformationKey, value);
        }
    }

    public static int Enegry
    {
        get
        {
            // A debug flag reports 6 energy; otherwise storage is read with MaxEnegryNumber (5) as
            // the default through GetTheCollectionNumber.
            if(ApkForDebugTest.NotCutenegryAndJewel)
            {
                return 6;
            }
            return GetTheCollectionNumber(EnegryInformationKey);
        }
    }

    /// <summary>
    /// 当前体力数值
    /// </summary>
    public static int CurEnergy
    {
        get
        {
            // Seeds the session copy from storage only on the first read. After that the setter
            // and AddTheCollectionInNum keep _curEnergy in step with changes, and this getter
            // returns the copy without reading storage.
            if (!isInitEnergy)
            {
                _curEnergy = Enegry;
                isInitEnergy = true;
            }
            return _curEnergy;
        }
        set { _curEnergy = value; }
    }

	/// <summary>
	/// 获取所有的任务
	/// </summary>
	/// <returns>The all mission info.</returns>
	public static List<MissionInfo> GetAllMissionInfo()
	{
		return CSVDataInfo.AllMissionInfo;
	}

	/// <summary>
	/// 获取所有的变更任务
	/// </summary>
	/// <returns>The all change info.</returns>
	public static List<ChangeThingInfo> GetAllChangeInfo()
	{
		return CSVDataInfo.AllChangeInfo;
	}

	/// <summary>
	/// 读取TalkMsg.csv
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static GuidTalkMsgInfo GetTalkMsg(int id)
	{
		// The CSV is loaded again on every call and the shared TalkMsgList replaced. Find yields
		// null when no row has the id, and that null is returned as is.
		TalkMsgList = CSVReader.LoadCSV<GuidTalkMsgInfo>("mapInfo/TalkMsg");
		GuidTalkMsgInfo info = TalkMsgList.Find(msg => msg.Id == id);
		if (info != null)
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// 读取LeadMsg.csv
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static LeadTalkMsgInfo GetLeadTalkMsg(int id)
	{
		// Same pattern as GetTalkMsg: the lead CSV is reloaded each call, LeadTalkMsgList
		// replaced, and null returned for an unknown id.
		LeadTalkMsgList = CSVReader.LoadCSV<LeadTalkMsgInfo>("mapInfo/LeadMsg");
		LeadTalkMsgInfo info = LeadTalkMsgList.Find(msg => msg.Id == id);
		if (info != null)
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// 读取ClockinMsg.csv
	/// </summary>
	/// <returns>The all change info.</returns>
	public static List<ClockInInfo> GetAllClockInInfo()
	{
        // Loaded fresh from the CSV on every call, so each caller gets a new list.
        return CSVReader.LoadCSV<ClockInInfo>("mapInfo/ClockinMsg");
	}

	/// <summary>
	/// 本地存储信息保存方法
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="level">Level.</param>
	public static void SetMissionMsg(int id, int level)
	{
		// Progress is stored as a string under "Mission" + id; GetMissionMsg parses it back.
		DataEncryption.Set("Mission" + id, level.ToString());
	}

	public static int GetMissionMsg(int id)
	{
		// The default "0" parses to 0 and an empty stored string is also treated as 0; any other
		// non-numeric text makes int.Parse throw.
		string value = DataEncryption.Get("Mission" + id, "0");
        return value == string.Empty ? 0 : int.Parse(value);
	}

	/// <summary>
	/// 获取任务数值
	/// </summary>
	/// <returns>The mission value.</returns>
	public static int GetMissionValue(int type)
	{
		// Maps a mission type code to the value it tracks. Codes 1–15 read stored tallies written
		// by MisiionSetValue and the Add…Count methods; 16–19 are derived: total stars, highest
		// cleared main level, branch level count and roles at RoleMaxLevel. Any other code yields
		// 0.
		switch (type)
		{
		case 1:
			return DestoryMoonCount;
		case 2:
			return DestoryMarsCount;
		case 3:
			return DestoryWaterCount;
		case 4:
			return DestoryJupiterCount;
		case 5:
			return DestoryvenusCount;
		case 6:
			return DestoryheartCount;
		case 7:
			return DestoryboardCount;
		case 8:
			return DestoryOrnamentCount;
		case 9:
			return DestoryEnemyCount;
		case 10:
			return DestoryCrystalCount;
		case 11:
			return DestoryMonsterCount;
		case 12:
			return DestoryPoisonousMonsterCount;
		case 13:
			return DestoryMirrorCount;
		case 14:
			return LookLuNaCount;
		case 15:
			return UseSkillsCount;
		case 16:
			//返回打过的所有关卡的星数总和
			return AllLevelStarCount;
		case 17:
			return GetTheHighLevelNow();
        case 18:
            return BranchLevelCount;
		case 19:
			// Counts roles at level 5 or above; reading RoleList builds the role cache if it is
			// empty.
			return RoleList.Count(rol => rol.lvl >= RoleMaxLevel);
		default:
			return 0;
		}
	}

	/// <summary>
	/// 获取任务关卡数
	/// </summary>
	/// <returns>The mission last time.</returns>
	public static int GetMissionLastTime(int id)
	{
		// Stored per change id under "LastTime" + id, 0 when never set.
		return DataEncryption.Get("LastTime" + id, 0);
	}

	/// <summary>
	/// 设置任务关卡数
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="index">Index.</param>
	public static void SetMissionLastTime(int id, int index)
	{
		DataEncryption.Set("LastTime" + id, index);
	}

	/// <summary>
	/// 设置参数
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="Count">Count.</param>
	public static void MisiionSetValue(int type, int Count)
	{
		// Writes a tally directly, replacing the old value rather than adding to it. The codes
		// match GetMissionValue's 1–15, so a value written under 14 is read back by LookLuNaCount.
		// Codes above 15 and unknown codes write nothing.
		switch (type)
		{
		case 1:
			DataEncryption.Set("DestoryMoon", Count);
			break;
		case 2:
			DataEncryption.Set("DestoryMars", Count);
			break;
		case 3:
			DataEncryption.Set("DestoryWater", Count);
			break;
		case 4:
			DataEncryption.Set("DestoryJupiter", Count);
			break;
		case 5:
			DataEncryption.Set("Destoryvenus", Count);
			break;
		case 6:
			DataEncryption.Set("Destoryheart", Count);
			break;
		case 7:
			DataEncryption.Set("Destoryboard", Count);
			break;
		case 8:
			DataEncryption.Set("DestoryOrnament", Count);
			break;
		case 9:
			DataEncryption.Set("DestoryEnemy", Count);
			break;
		case 10:
			DataEncryption.Set("DestoryCrystal", Count);
			break;
		case 11:
			DataEncryption.Set("DestoryMonster", Count);
			break;
		case 12:
			DataEncryption.Set("DestoryPoisonousMonster", Count);
			break;
		case 13:
			DataEncryption.Set("DestoryMirror", Count);
			break;
		case 14:
			DataEncryption.Set("DestoryLuNa", Count);
			break;
		case 15:
			DataEncryption.Set("DestorySkills", Count);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 服务器数据赋值给本地
	/// </summary>
	/// <param name="data">Data.</param>
	public static void SetMisisonData(NetAllMissionInfo data)
	{
		// Server data overwrites local data: each entry's progress index is stored, and its tally
		// too when the entry is flagged whole; entries not flagged whole keep the local tally. The
		// loop runs num times, so MissionInfo must hold at least that many entries.
		for (int i = 0; i < data.num; i++)
		{
			NetMissionInfo info = data.MissionInfo[i];
			//全部回复成服务器数据
			SetMissionMsg(info.missionid, info.index);
			//直接保存服务器的整体数据
			if (info.IsWhole)
			{
				MisiionSetValue(info.missionid, info.count);
			}
		}

		// Change records restore their last index the same way, iterating changeNum entries of
		// ChangeInfo.
		for (int i = 0; i < data.changeNum; i++)
		{
			NetChangeInfo info = data.ChangeInfo[i];
			SetMissionLastTime(info.Changeid, info.index);
		}
	}

	/// <summary>
	/// 本地数据全部初始化
	/// </summary>
	/// <param name="data">Data.</param>
	public static void DeleteMisisonData(NetAllMissionInfo data)
	{
		// Resets from the local mission table, not from the argument: every mission's progress
		// becomes 0, and for missions of Type 0 the tally whose code equals the mission ID is
		// zeroed as well. A Type 0 mission whose ID is outside 1–15 resets no tally, since
		// MisiionSetValue ignores it.
		List<MissionInfo> infoList = CommonTools.GetAllMissionInfo();
		for (int i = 0; i < infoList.Count; i++)
		{
			SetMissionMsg(infoList[i].ID, 0);
			if (infoList[i].Type == 0)
			{
				MisiionSetValue(infoList[i].ID, 0);
			}
		}

		// Every change record's last index is reset to 0.
		List<ChangeThingInfo> changeList = CommonTools.GetAllChangeInfo();
		for (int i = 0; i < changeList.Count; i++)
		{
			SetMissionLastTime(changeList[i].ID, 0);
		}
	}

    /// <summary>
    /// 所有人物
    /// </summary>
    public static List<RoleInfo> RoleList
    {
        get
        {
            // Built once and reused; SetAllRoleInformationHadGotten and ReSetData clear it so the
            // next read rebuilds. Entries follow CSVDataInfo.roleNames order, and each lookup
            // succeeds because RoleinfosDictionary fills every table index, owned or not.
            if (_roleInfos.Count != 0)
            {
                return _roleInfos;
            }
            //重新排序并赋值
            for (int i = 0; i < CSVDataInfo.roleNames.Count; i++)
            {
                _roleInfos.Add(RoleinfosDictionary[CSVDataInfo.roleNames[i].index]);
            }
            return _roleInfos;
        }
    }

    /// <summary>
    /// 设置地图上的角色信息
    /// </summary>
    /// <param name="roleInfo"></param>
    public static void SetTheCurrentChosenRoleInformation(RoleInfo roleInfo,int type = 0)
    {
        // Stores the choice and makes it the game's active role. Type 0 also queues a ChangeHero
        // upload; any other type skips the upload.
        DataEncryption.Set(KeyForRoleHadChosen, roleInfo.RoleId);
        GameManager.Instance.roleInfo = roleInfo;

        if (type == 0)
        {
            PlayerDataUtil.SetCommitDataType((int)SeverPostType.ChangeHero);
            PlayerDataUtil.LogError("上传更换英雄");
        }

        // In last-hero icon mode the map icon follows the chosen role, passing the same type so
        // the upload rule matches.
        if (IsTheIconUseTheLastHero)
        {
            SetTheCurrentChosenRoleIcon(roleInfo, type);
        }
    }

    /// <summary>
    /// 获取当前
    /// </summary>
    /// <returns></returns>
    public static RoleInfo GetTheCurrentChosenRoleInformation()
    {
        // With no stored choice the key defaults to 0. A stored role that is not owned (level 0 or
        // less) falls back to role 0.
        int roldId = DataEncryption.Get(KeyForRoleHadChosen, 0);
        RoleInfo info = GetRoleInfoOfHad(roldId);
        if (info.lvl <= 0)
        {
            return GetRoleInfoOfHad(0);
        }
        return info;
    }

    /// <summary>
    /// 头像图片选择的模式;如果为true;则使用上一次通关时用的人物图标
    /// </summary>
    public static bool IsTheIconUseTheLastHero
    {
        get
        {
            // Stored as 1 for true and 0 for false; any other stored number reads as false.
            int roldId = DataEncryption.Get(KeyForRoleIconHadChosen, 0);
            //1表示true
            return roldId == 1;
        }
        set
        {
            //这里使用1表示
            DataEncryption.Set(KeyForRoleIconHadChosen, value?1:0);
        }
    }

    /// <summary>
    /// 设置图片的信息
    /// </summary>
    /// <param name="roleInfo"></param>
    public static void SetTheCurrentChosenRoleIcon(RoleInfo roleInfo, int type = 0)
    {
        // Stores the icon role, queues a SetHeroIcon upload for type 0, then updates whichever map
        // icon manager exists, preferring the regular one over the activity one.
        DataEncryption.Set(KeyForRoleIconUseNow, roleInfo.RoleId);
        if (type == 0)
        {
            PlayerDataUtil.SetCommitDataType((int)SeverPostType.SetHeroIcon);
            PlayerDataUtil.LogError("上传设置英雄头像");
        }
        if (RoleIconInMapManager.Instance != null)
        {
            RoleIconInMapManager.Instance.SetTheRoleInformation(roleInfo);
        }
        else if (RoleIconInMapManagerForTheActive.Instance != null)
        {
            RoleIconInMapManagerForTheActive.Instance.SetTheRoleInformation();
        }
    }

    /// <summary>
    /// 获取当前
    /// </summary>
    /// <returns></returns>
    public static RoleInfo GetTheCurrentChosenRoleIcon()
    {
        // Same fallback as GetTheCurrentChosenRoleInformation: an unowned stored role is replaced
        // by role 0.
        int roldId = DataEncryption.Get(KeyForRoleIconUseNow, 0);
        RoleInfo info = GetRoleInfoOfHad(roldId);
        if (info.lvl <= 0)
        {
            return GetRoleInfoOfHad(0);
        }
        return info;
    }

    /// <summary>
    /// 所有人物
    /// </summary>
    private static Dictionary<int, RoleInfo> RoleinfosDictionary
    {
        get
        {
            // Built on first access and reused until ReSetData clears it;
            // SetAllRoleInformationHadGotten only edits it in place.
            if (_roleinfosDictionary.Count > 0)
            {
                return _roleinfosDictionary;
            }

            // Set when storage already holds role 0, which keeps the default role from being
            // written to storage a second time.
            bool hadSetTheDefaultRoleKey = false;

            //从本地获取数据
            if (DataEncryption.HasKey(KeyOfRoleInfo))
            {
                // Replaces datasForRoleFromList with the stored list, so from here on it mirrors
                // storage in stored order.
                datasForRoleFromList = DataEncryption.GetDatasFromList<string>(KeyOfRoleInfo);

                //先从本地获取

                for (int i = 0; i < datasForRoleFromList.Count; i++)
                {
                    RoleInfo role = new RoleInfo(datasForRoleFromList[i]);

                    int index = role.RoleId;
                    if (index == 0)
                    {
                        hadSetTheDefaultRoleKey = true;
                    }
                    // The first stored entry for an id wins in the dictionary; later entries with
                    // the same id stay in datasForRoleFromList but are not used for lookups.
                    if (!_roleinfosDictionary.ContainsKey(index))
                    {
                        _roleinfosDictionary.Add(index, role);
                    }
                }
            }

            //角色数量
            int count = CSVDataInfo.roleNames.Count;
            //初始化数值
            for (int i = 0; i < count; i++)
            {
                // Every table role gets an entry. Roles loaded from storage keep their stored
                // data; the rest get a placeholder from RoleInfoOfNotHad, at level 0, or 1 for
                // role 0.
                int rodInfo = CSVDataInfo.roleNames[i].index;
                RoleInfo role = RoleInfoOfNotHad(rodInfo);
                //理论上本地存储和表中的英雄数量一致

                if (!_roleinfosDictionary.ContainsKey(rodInfo))
                {
                    _roleinfosDictionary.Add(rodInfo, role);
                }

                // Only role 0 is appended to storage, and only when storage did not already
                // contain it; e.g. a first launch with no stored key writes a single entry for
                // role 0 at level 1.
                if (hadSetTheDefaultRoleKey)
                {
                    continue;
                }

                if (rodInfo != 0)
                {
                    continue;
                }

                datasForRoleFromList.Add(role.ToString());
                DataEncryption.SetDatasInList(KeyOfRoleInfo, datasForRoleFromList);

            }

            return _roleinfosDictionary;
        }
    }

    /// <summary>
    /// 人物第一次访问时候的时间记录
    /// </summary>
    /// <param name="rolename"></param>
    /// <returns></returns>
    public static string GetKeyForFirstGetRole(string rolename)
    {
        // Builds the per-role key that ShowTheGetForBoxGift sets to 1 on a grant; a stored 2 there
        // makes that method skip the grant.
        return RoleNameKeyForFirstGetRole + rolename;
    }

    /// <summary>
    /// 能否有法相同属性的人物了
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static RoleNamesInfo CanUseOtherRole(string level)
    {
        // Returns the first table role whose GetLevel equals the given string, or null when none
        // matches.
        return CSVDataInfo.roleNames.FirstOrDefault(s => s.GetLevel == level);
    }

    /// <summary>
    /// 设置人物是否被取得
    /// </summary>
    /// <param name="roleHad"></param>
    public static void SetAllRoleInformationHadGotten(RoleInfo roleHad, int type = 0)
    {
        // Levels above RoleMaxLevel are clamped before storing, e.g. 7 becomes 5.
        if (roleHad.lvl > RoleMaxLevel)
        {
            roleHad.lvl = RoleMaxLevel;
        }

        string roleData = roleHad.ToString();

        int id = roleHad.RoleId;

        if (RoleinfosDictionary.ContainsKey(id))
        {
            int nowLevel = RoleinfosDictionary[id].lvl;
            // An equal or higher level is accepted, e.g. current 2 and new 3. A lower level
            // returns before any storage write, upload, icon refresh or cache clear.
            if (roleHad.lvl >= nowLevel)
            {
                //本地只存储已经解锁了的，未获得的是不存储的
                if (nowLevel <= 0)
                {
                    // Roles at level 0 have no stored entry, so the first grant appends one; an
                    // owned role's entry is located by RoleId below and replaced in place.
                    datasForRoleFromList.Add(roleData);
                }
                else
                {
                    //重新修改
                    for (int i = 0; i < datasForRoleFromList.Count; i++)
                    {
                        // Each stored string is parsed to compare ids, and every entry with a
                        // matching id is overwritten with the new data.
                        RoleInfo role = new RoleInfo(datasForRoleFromList[i]);

                        if (role.RoleId == roleHad.RoleId)
                        {
                            datasForRoleFromList[i] = roleData;
                        }
                    }
                }

                RoleinfosDictionary[roleHad.RoleId] = roleHad;
            }
            else
            {
                //这个情况已经存在了，就不需要进行上线通信了
                return;
            }
        }
        else
        {
            // An id not yet in the dictionary, which can only be one outside the role table, is
            // added to both the dictionary and the stored list.
            RoleinfosDictionary.Add(roleHad.RoleId, roleHad);
            datasForRoleFromList.Add(roleData);
        }

        // The whole role list is rewritten to storage on each accepted change.
        DataEncryption.SetDatasInList(KeyOfRoleInfo, datasForRoleFromList);

        if (type == 0)
        {
            // Type 0 queues an UpLvl upload; other types store locally without it.
            PlayerDataUtil.SetCommitDataType((byte)SeverPostType.UpLvl);

            PlayerDataUtil.LogError("上传英雄升级或者获得角色");
        }

        // When the changed role is the one shown as icon, the icon is refreshed with type 1, so
        // this path queues no SetHeroIcon upload.
        if (roleHad.RoleId == GetTheCurrentChosenRoleIcon().RoleId)
        {
            SetTheCurrentChosenRoleIcon(GetTheCurrentChosenRoleIcon(), 1);
        }

        // Cleared last so RoleList rebuilds from the updated dictionary on its next read.
        _roleInfos.Clear();
    }

    /// <summary>
    /// 获取当前id的人物信息，如果服务器没有下传，只是返回一个空人物
    /// </summary>
    /// <param name="idOfRole"></param>
    /// <returns></returns>
    public static RoleInfo GetRoleInfoOfHad(int idOfRole)
    {
        // Owned roles and table placeholders both come from the dictionary; ids missing from it
        // get a fresh placeholder from RoleInfoOfNotHad.
        if (RoleinfosDictionary.ContainsKey(idOfRole))
        {
            return RoleinfosDictionary[idOfRole];
        }
        return RoleInfoOfNotHad(idOfRole);
    }

    private static RoleInfo RoleInfoOfNotHad(int idOfRole)
    {
        // An id at or beyond the table length maps to role 0, e.g. id 40 with a 13-row table
        // returns role 0's names with RoleId 0.
        if (CSVDataInfo.roleNames.Count <= idOfRole)
        {
            idOfRole = 0;
        }
        RoleNamesInfo rn = CSVDataInfo.roleNames[idOfRole];

        // Placeholder level: RoleMaxLevel when the debug flag opens roles and the id is below
        // OpenRoleCount, 1 for role 0, and 0 for every other role, which callers treat as not
        // owned.
        return new RoleInfo
        {
            RoleId = idOfRole,
            roleName = rn.name,
            chName = rn.chName,
            IconName = rn.iconName,
            lvl = (ApkForDebugTest.IsOpenAllRole && idOfRole < ApkForDebugTest.OpenRoleCount) ? RoleMaxLevel : ((idOfRole == 0) ? 1 : 0),
        };
    }

    public static string GetTheRoleLevel(int level)
    {
        // e.g. 3 → "Lv_3"; GetTheRoleLevelForUp gives "Lv_3_2".
        return "Lv_" + level;
    }

    public static string GetTheRoleLevelForUp(int level)
    {
        return "Lv_" + level + "_2";
    }
    #endregion

    /// <summary>
    /// 获取箱子的key
    /// </summary>
    /// <param name="key0"></param>
    /// <returns></returns>
    public static string GetBoxKey(string key0)
    {
        // Box keys are KeyForBox plus the level and box id concatenated; a stored 1 under the key
        // marks the box as collected.
        return KeyForBox + key0;
    }

    /// <summary>
    /// 获取信息列表
    /// </summary>
    /// <param name="boxKey"></param>
    /// <returns></returns>
    public static List<string> GetBoxInfoList(string boxKey)
    {
        // Splits a reward string on '_': "76_2_3" → ["76","2","3"]. Element 0 is the reward type
        // code that the image and grant switches read.
        return boxKey.Split(CharForBranchLevel).ToList();
    }

    /// <summary>
    /// 获取信息列表
    /// </summary>
    /// <param name="boxKey"></param>
    /// <returns></returns>
    public static List<string> GetStarBoxInfoList(string boxKey)
    {
        // Like GetBoxInfoList, but the last '_' part is split again on '|': "76_2|3" →
        // ["76","2|3"] → ["76","2","3"].
        var getDataStrList = boxKey.Split(CharForBranchLevel).ToList();
        string[] datas = getDataStrList[getDataStrList.Count - 1].Split('|');
        getDataStrList.Remove(getDataStrList[getDataStrList.Count - 1]);
        getDataStrList.AddRange(datas);
        return getDataStrList;
    }

    /// <summary>
    /// 关卡里面的盒子获取对应的图片
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Sprite GetImageForGiftOnMapBox(string key)
    {
        // Icons for gifts placed on the map, keyed by reward type code; "74", "76" and any unknown
        // code all use the same item icon.
        switch (key)
        {
            case "75":
                {
                    return ResourceManager.SpriteOfHero("ac_icon_item01");
                }
            case "76":
                {
                    return ResourceManager.SpriteOfHero("ac_icon_item00");
                }
            case "85":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[0].CollectionIconName);
                }
            case "78":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[3].CollectionIconName);
                }
            case "74":
                {
                    return ResourceManager.SpriteOfHero("ac_icon_item00");
                }
            default:
                {
                    return ResourceManager.SpriteOfHero("ac_icon_item00");
                }

        }
    }

    /// <summary>
    /// Box sprites for level boxes: codes "74"–"77" append a digit to the present box name ("74" →
    /// 0, "76" → 1, "77" → 2, "75" → 3); "78" shows a key icon in activity scenes or on activity
    /// levels and the table icon otherwise; unknown codes use digit 1.
    /// </summary>
    public static Sprite GetImageForBox(string key)
    {
        switch (key)
        {
            //星级加生命
            case "74":
                {
                    return ResourceManager.SpriteOfHero(BoxIconName + 0);
                }
            //等级提升
            case "75":
                {
                    return ResourceManager.SpriteOfHero(BoxIconName + 3);
                }
            //道具
            case "76":
                {
                    return ResourceManager.SpriteOfHero(BoxIconName + 1);
                }
            //台历碎片
            case "77":
                {
                    return ResourceManager.SpriteOfHero(BoxIconName + 2);
                }
            //材料碎片
            case "85":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[0].CollectionIconName);
                }
            //蝴蝶结
            case "78":
                {
                    if (ActiveLevelTools.IsThisScenceForActive || ActiveLevelTools.IsTheLevelActive(GameManager.Instance.CurLevelStr))
                    {
                        return ResourceManager.SpriteOfHero("icon_eventroadblock_key");
                    }
                    else
                    {
                        return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[3].CollectionIconName);
                    }
                   
                }
            default:
                {
                    return ResourceManager.SpriteOfHero(BoxIconName + 1);
                }

        }
    }

    /// <summary>
    /// 根据盘子大小信息获取图片
    /// </summary>
    /// <param name="boxType"></param>
    /// <returns></returns>
    public static Sprite GetImageInBox(BoxInformation boxInfo, int boxType)
        {
            // Star boxes (boxType 0) use BoxStars, any other boxType BoxDrops.
            return GetImageInBox(boxType == 0 ? boxInfo.BoxStars : boxInfo.BoxDrops);
        }

    /// <summary>
    /// 根据箱子内容获取图片
    /// </summary>
    /// <param name="boxType"></param>
    /// <returns></returns>
    public static Sprite GetImageInBox(List<string> boxType)
    {
        // Picks the icon of the reward itself from its parts; "76" needs a tool index in part 1 to
        // look up ToolsPurchaseInfo, and an unknown code returns null.
        string type = boxType[0];
        switch (type)
        {
            case "74":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[2].CollectionIconName);
                }
            case "75":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[1].CollectionIconName);
                }
            case "76":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[int.Parse(boxType[1])].ToolsIcon);
                }
            case "77":
                {
                    return ResourceManager.SpriteOfHero("thumbnail_question");
                }
            case "85":
                {
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[0].CollectionIconName);
                }
            case "78":
                {
                    if (ActiveLevelTools.IsThisScenceForActive || ActiveLevelTools.IsTheLevelActive(GameManager.Instance.CurLevelStr))
                    {
                        return ResourceManager.SpriteOfHero("icon_eventroadblock_key");
                    }
                    return ResourceManager.SpriteOfHero(CSVDataInfo.CollectionForOthersInformation[3].CollectionIconName);
                }
            default:
                {
                    return null;
                }
        }
    }

    /// <summary>
    /// 获取图片的key
    /// </summary>
    /// <param name="key"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetImageNameKeyForWallerPaper(string key, string index)
    {

        // Both parts are 1-based in reward data and 0-based in keys. The key part is zero-padded
        // to three digits: key "3", index "2" → "wallpaper002_complete_1"; key "120" →
        // "wallpaper119_complete_…" without padding.
        int keyNum = int.Parse(key) - 1;

        string key1;

        if (keyNum >= 0 && keyNum < 10)
        {
            key1 = "00" + keyNum;
        }
        else if (keyNum >= 10 && keyNum < 100)
        {
            key1 = "0" + keyNum;
        }
        else
        {
            key1 = keyNum.ToString();
        }

        int index1 = int.Parse(index) - 1;

        return WallerPaperName0 + key1 + WallerPaperName1 + "_" + index1;
    }

    /// <summary>
    /// 单张壁纸图片存储信息
    /// </summary>
    /// <param name="completeName"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetImageKeyForSingleComplete(string completeName, int index)
    {
        // e.g. ("name", 4) → "name_4".
        return completeName + "_" + index;
    }

    /// <summary>
    /// 获取存储的图片的数量
    /// </summary>
    /// <param name="completeName"></param>
    /// <returns></returns>
    public static int GetTheTextureForCollectionNUms(string completeName)
    {
        // Counts slots 0 to PiecesOfTexture − 1 whose value under completeName + "_" + i is
        // exactly 1; any other stored value, including the default 0, is not counted.
        int count = 0;
        //0-8位
        for (int i = 0; i < ShowTheCollectionTextureManager.PiecesOfTexture; i++)
        {
            int value = DataEncryption.Get(GetImageKeyForSingleComplete(completeName, i), 0);
            if (value == 1)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 根据信息修改存储的信息
    /// </summary>
    /// <param name="boxInfo"></param>
    /// <param name="boxType"></param>
    public static void SetTheInformationOfThingsInBox(BoxInformation boxInfo, int boxType)
    {
        // Grants a box reward into storage with no popup. The box key combines level and box id,
        // e.g. level "3" and star box "1" → "BoxInLevel_31"; it is marked collected.
        string boxKey = GetBoxKey(boxInfo.BoxLevel + (boxType == 0 ? boxInfo.BoxStar : boxInfo.BoxDrop));

        //标记已经获取了
        DataEncryption.Set(boxKey, 1);

        //这个key表示是否需要展示获取动画，每次箱子获取的时候，就是需要展示获取动画的时候，同时展示完这个值就得回复到0
        DataEncryption.Set(GetKeyForCollectionButNotShowTheGetAnimation(boxKey), 1);

        // Label sent with each analytics event to tell star boxes from drop boxes.
        string value = boxType == 0 ? "星级宝箱" : "掉落宝箱";
        // Part 0 of the chosen reward list is the type code; parts 1 and 2 hold amounts or indexes
        // depending on the code.
        switch (boxType == 0 ? boxInfo.BoxStars[0] : boxInfo.BoxDrops[0])
        {
            case "74":
                {
                    string key = CSVDataInfo.CollectionForOthersInformation[2].CollectionKeyForSetInfo;
                    int get = int.Parse(boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]);
                    AddTheCollectionInNum(key, get);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[2].DescriptionIndex), get, value);
                    break;
                }
            case "75":
                {
                    int get = int.Parse(boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]);
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[1].CollectionKeyForSetInfo, get);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[1].DescriptionIndex), get, value);
                    break;
                }
            case "76":
                {
                    int get = int.Parse(boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]);
                    // Tools add the part-2 count to the stored count of the tool at the part-1
                    // index, e.g. stored 2 plus 3 stores 5.
                    int num = GetTheToolsNumInformation(get) + int.Parse(boxType == 0 ? boxInfo.BoxStars[2] : boxInfo.BoxDrops[2]);
                    SetTheToolsNumInformation(get, num);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[get].ToolsNameLanguageIndex), num,value );
                    break;

                }
            case "77":
                {
                    // Wallpaper pieces set one stored flag to 1 under the key built by
                    // GetImageNameKeyForWallerPaper from parts 1 and 2.
                    string num0 = boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1];
                    string num1 = boxType == 0 ? boxInfo.BoxStars[2] : boxInfo.BoxDrops[2];
                    string key = GetImageNameKeyForWallerPaper(num0, num1);
                    DataEncryption.Set(key, 1);
                    DataEyeStatistics.getTools("图画碎片"+ num0 + "_" + num1, 1, value);
                    break;
                }
            case "85":
                {
                    int get = int.Parse(boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]);
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo, get);

                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[0].DescriptionIndex), get, value);
                    break;
                }
            case "78":
                {
                    string curLevel = GameManager.Instance.CurLevelStr;
                    // On activity levels the reward goes to that level's star-lock key; otherwise
                    // to the fourth collection entry. Either way exactly one unit is added,
                    // whatever part 1 holds.
                    if (ActiveLevelTools.IsTheLevelActive(curLevel))
                    {
                        AddTheCollectionInNum(ActiveLevelTools.GetThekeyForStarLock(curLevel), 1);
                        DataEyeStatistics.getTools(string.Format("活动关卡{0}:掉落钥匙",curLevel), 1, value);
                    }
                    else
                    {
                        AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo, 1);
                        DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex), 1, value);
                    }
                    break;
                }
            case "10000":
                {
                    // Code "10000" adds part 1 to the fifth collection entry, the counter behind
                    // Ticket.
                    int get = int.Parse(boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]);
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[4].CollectionKeyForSetInfo, get);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[4].DescriptionIndex), get, value);
                    break;
                }
            default:
                break;
        }
    }

    public static string GetKeyForCollectionButNotShowTheGetAnimation(string keyO)
    {
        // e.g. "BoxInLevel_31" → "BoxInLevel_31_NotShowGetAnimation".
        return keyO + KeyForNotShowTheGetAni;
    }

    /// <summary>
    /// 能否展示获取的界面
    /// </summary>
    /// <returns></returns>
    public static IEnumerator ShowTheGetForBoxGift(string boxKey, string boxType, UnityAction callBackaction, UnityAction stopAction)
    {
        //箱子已经获取
        bool boxIsget = DataEncryption.Get(boxKey, 0) == 1;
        // A box already collected ends the coroutine at once, without calling callBackaction or
        // stopAction.
        if (boxIsget)
        {
            yield break;
        }
        // Here boxType is the reward string itself, split on '_' into type code and amounts.
        List<string> boxDrops = CommonTools.GetBoxInfoList(boxType);

        string type = boxDrops[0];

        // The box is marked collected before the grant, so starting this again for the same key
        // grants nothing.
        DataEncryption.Set(boxKey, 1);

        switch (type)
        {
            case "74":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);

                    string key = CSVDataInfo.CollectionForOthersInformation[2].CollectionKeyForSetInfo;
                    int numAd = int.Parse( boxDrops[1]);
                    // Points are stored first so the popup shows the new total; its confirm runs
                    // the conversion check before callBackaction.
                    AddTheCollectionInNum(key, numAd);

                    ShowTheTipsForLevelUpGetObject((int)CollectionForType.Jewel,
                        CSVDataInfo.Language(14),
                        CSVDataInfo.Language(141),
                        string.Empty,
                        GetImageInBox(boxDrops),
                        () =>
                        {
                            SureToShowTheLevelUpOrEnergyCollection((int)CollectionForType.Jewel, callBackaction);
                        },
                        numAd);

                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[2].DescriptionIndex), int.Parse(boxDrops[1]), "地图礼盒");
                    break;
                }
            case "75":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);

                    int numAds = int.Parse(boxDrops[1]);
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[1].CollectionKeyForSetInfo, numAds);

                    ShowTheTipsForLevelUpGetObject((int)CollectionForType.CharacterLvUp,
                        CSVDataInfo.Language(14),
                        CSVDataInfo.Language(142),
                        string.Empty,
                        GetImageInBox(boxDrops),
                        () =>
                        {
                            SureToShowTheLevelUpOrEnergyCollection((int)CollectionForType.CharacterLvUp, callBackaction);
                        },
                        numAds);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[1].DescriptionIndex), int.Parse(boxDrops[1]), "地图礼盒");
                    break;
                }
            case "76":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                    int toolsIndex = int.Parse( boxDrops[1]);
                    int num = int.Parse( boxDrops[2]);
                    // The tool count is stored before the popup; the text fills "@" with the
                    // tool's name and "#" with the count.
                    SetTheToolsNumInformation(toolsIndex, GetTheToolsNumInformation(toolsIndex) + num);

                     ShowTheTipsForGetObject(CSVDataInfo.Language(148),                                    
                            CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsNameLanguageIndex)).Replace("#", num.ToString()),
                         string.Empty, GetImageInBox(boxDrops), callBackaction);

                     DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsNameLanguageIndex), num, "地图礼盒");
                     break;

                }
            case "78":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_044_SE, SoundControl.BaseSoundVolumeNum);
                    // One bow is added and the butterfly-key popup is used instead of the generic
                    // one.
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo, 1);
                    ButterFlyTipsShow(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex)).Replace("#", "1"),
                         string.Empty, GetImageInBox(boxDrops), callBackaction);
                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex), 1, "地图礼盒");
                    break;
                }
            case "85":
                {
                    string num = boxDrops[1];
                    AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo, int.Parse(num));

                        ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[0].DescriptionIndex)).Replace("#", num),
                         string.Empty, GetImageInBox(boxDrops), () =>
                         {
                             // After the material popup the hero upgrade panel opens, and
                             // callBackaction runs when that panel finishes.
                             ShowTheUpgradeHeroUi(1, callBackaction);
                         });

                    DataEyeStatistics.getTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[0].DescriptionIndex), int.Parse(num), "地图礼盒");
                    break;
                }
            case "130":
                {
                    // Grants the role whose id is in part 1 at level 1, unless it was already
                    // handled or owned.
                    int roleid = int.Parse(boxDrops[1]);

                    //更新下人物数据
                    RoleInfo role = GetRoleInfoOfHad(roleid);

                    string key = GetKeyForFirstGetRole(CSVDataInfo.roleNames[roleid].name);
                    bool keyForFirstGet = DataEncryption.Get(key, 0) == 2;//包含2的表示访问过但服务器未进行回复

                    // A stored 2 under the first-get key skips the grant and only runs the
                    // callback; the box stays marked collected.
                    if (keyForFirstGet)
                    {
                        if (callBackaction != null)
                        {
                            callBackaction();
                        }
                        yield break;
                    }

                    // A role already owned (level above 0) also skips the grant, again with only
                    // the callback.
                    if (role.lvl > 0)
                    {
                        if (callBackaction != null)
                        {
                            callBackaction();
                        }
                        yield break;
                    }
                    
                    SetAllRoleInformationHadGotten(new RoleInfo
                    {
                        RoleId = role.RoleId,
                        chName = role.chName,
                        IconName = role.IconName,
                        roleName = role.roleName,
                        lvl = 1,
                    });

                    // Set after the grant so the same role is recognised on later boxes.
                    DataEncryption.Set(key, 1);
                    // Reuses or creates the new-role panel, which receives callBackaction.
                    if (ShowGetANewOnMapRoleManager.Instance == null)
                    {
                        var menuManager = ResourceManager.CreateAndSetTheUi<ShowGetANewOnMapRoleManager>(
                            GetTheCanvas().transform, "GetANewRoleInMap_UIManagerGameObject",
                            (int)SceneLvMenberOrderType.OrderForPuchaseNoticeUi);

                        menuManager.Init(role, callBackaction);
                    }
                    else
                    {
                        ShowGetANewOnMapRoleManager.Instance.Init(role, callBackaction);
                    }

                    // Role rewards leave early: the shared voice line and the server commit below
                    // do not run for type "130"; the box is put away here.
                    if (stopAction != null) stopAction();
                    yield break;
                }
            default:
                {
                    break;
                }
        }

        // Shared tail for every code except "130": a voice line, an OpenBoxByMapOpenBox upload,
        // then stopAction. Unknown codes reach it too, after marking the box without granting
        // anything.
        CommonTools.HumanSound("s_moon_005");
        PlayerDataUtil.LogError("上传地图礼盒获得物品");
        PlayerDataUtil.SetCommitDataType((int)SeverPostType.OpenBoxByMapOpenBox);
        if (stopAction != null)
        {
            stopAction();
        }
    }

    /// <summary>
    /// 是不是需要展示获取奖励的效果
    /// 只有在点击的时候，才需要展示这个效果
    /// </summary>
    /// <returns></returns>
    public static IEnumerator CanShowTheGetCollectionobjs(BoxInformation boxInfo, int boxType, UnityAction action)
    {
        // Shows the popup for a box already granted by SetTheInformationOfThingsInBox. The action
        // runs straight away when the box is not collected or its pending-popup flag is not 1, so
        // each grant shows its popup at most once.
        string boxKey = GetBoxKey(boxInfo.BoxLevel + ((boxType == 0) ? boxInfo.BoxStar : boxInfo.BoxDrop));
        //箱子已经获取
        bool boxIsget = DataEncryption.Get(boxKey, 0) == 1;
        if (!boxIsget)
        {
            if (action != null)
            {
                action();
            }

            yield break;

        }

        bool boxShow = DataEncryption.Get(GetKeyForCollectionButNotShowTheGetAnimation(boxKey), 0) == 1;

        if (!boxShow)
        {
            if (action != null)
            {
                
                action();
            }

            yield break;
        }

        //需要获取物体的类型
        string type = boxType == 0 ? boxInfo.BoxStars[0] : boxInfo.BoxDrops[0];

        // The flag is deleted before the popup appears, so even if the popup is interrupted it is
        // not shown again.
        DataEncryption.DeleteKey(GetKeyForCollectionButNotShowTheGetAnimation(boxKey));

        switch (type)
        {
            case "74":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                    string s = boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1];
                    int numA = int.Parse(s);
                    // No points are added here because the grant already stored them; the popup
                    // shows the stored total, and its confirm runs the conversion check before
                    // action.
                    ShowTheTipsForLevelUpGetObject((int)CollectionForType.Jewel,
                        CSVDataInfo.Language(14),
                        CSVDataInfo.Language(141),
                        string.Empty,
                        GetImageInBox(boxInfo, boxType),
                        () =>
                        {
                            SureToShowTheLevelUpOrEnergyCollection((int)CollectionForType.Jewel, action);
                        },
                        numA);
                    break;
                }
            case "75":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                    string s0 = boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1];
                    int numA0 = int.Parse(s0);
                    ShowTheTipsForLevelUpGetObject((int)CollectionForType.CharacterLvUp,
                        CSVDataInfo.Language(14),
                        CSVDataInfo.Language(142),
                        string.Empty,
                        GetImageInBox(boxInfo, boxType),
                        () =>
                        {
                            SureToShowTheLevelUpOrEnergyCollection((int)CollectionForType.CharacterLvUp, action);
                        },
                        numA0);
                    break;
                }
            case "76":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                    int toolsIndex = int.Parse((boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1]));
                    string num = boxType == 0 ? boxInfo.BoxStars[2] : boxInfo.BoxDrops[2];
                    ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                        CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsNameLanguageIndex)).Replace("#", num),
                        string.Empty, GetImageInBox(boxInfo, boxType), () =>
                            {
                                if (action != null)
                                {
                                    action();
                                }
                            });
                    break;
                }
            case "77":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                    // The index in part 1 is 1-based. When every piece of that picture is now
                    // stored, confirming leads to a second popup with the completed wallpaper icon
                    // and a voice line.
                    int keyIndex = int.Parse((boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1])) - 1;
                    
                    int number = GetTheTextureForCollectionNUms(CSVDataInfo.CollecTextureInfo[keyIndex].CollectionCompleteIcon);
                    if (number == ShowTheCollectionTextureManager.PiecesOfTexture)
                    {
                        ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(149),
                                string.Empty, GetImageInBox(boxInfo, boxType), () =>
                                {
                                    ShowTheTipsForGetObject(CSVDataInfo.Language(150),
                                        CSVDataInfo.Language(149),
                                            string.Empty, WallerompleteIcon, action);
                                    SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
                                    CommonTools.HumanSound("s_moon_029");
                                });
                    }
                    else
                    {
                        ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(149),
                                string.Empty, GetImageInBox(boxInfo, boxType), () =>
                                {
                                    if (action != null)
                                    {
                                        action();
                                    }
                                });
                    }
                    break;
                }
            case "78":
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_044_SE, SoundControl.BaseSoundVolumeNum);
                    // In activity scenes or on activity levels the key text (language entry 368)
                    // goes through the generic popup with specAction 1; otherwise the
                    // butterfly-key popup is used.
                    if (ActiveLevelTools.IsThisScenceForActive||ActiveLevelTools.IsTheLevelActive(GameManager.Instance.CurLevelStr))
                    {
                        string nameOf = CSVDataInfo.Language(368);
                        ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(151).Replace("@", nameOf).Replace("#", "1"),
                     string.Empty, GetImageInBox(boxInfo, boxType), () =>
                      {
                          if (action != null)
                          {
                              action();
                          }
                      },1);
                    }
                    else
                    {
                        ButterFlyTipsShow(CSVDataInfo.Language(148),
                            CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex)).Replace("#", "1"),
                         string.Empty, GetImageInBox(boxInfo, boxType), action);
                    }
                        break;
                }
            case "85":
                {
                    string n = boxType == 0 ? boxInfo.BoxStars[1] : boxInfo.BoxDrops[1];
                    ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                        CSVDataInfo.Language(151).Replace("@", CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[0].DescriptionIndex)).Replace("#", n),
                     string.Empty, GetImageInBox(boxInfo, boxType), () =>
                     {
                         ShowTheUpgradeHeroUi(1, action);
                     });

                    break;
                }
            default:
                {
                    break;
                }
        }
        // Yields once before the voice line, which plays for every type, including codes with no
        // popup.
        yield return new WaitForSeconds(0f);
        CommonTools.HumanSound("s_moon_005");
    }

    /// <summary>
    /// 等级宝石升级
    /// </summary>
    /// <param name="type"></param>
    /// <param name="action"></param>
	public static void SureToShowTheLevelUpOrEnergyCollection(int type, UnityAction action = null)
	{
        // Converts accumulated points once they reach LevelUpAndEnergyLimit (24). Each pass
        // subtracts 24 and grants one unit: for CharacterLvUp one material and the hero upgrade
        // panel; for Jewel one energy, the energy popup, and then the points popup again, whose
        // confirm calls this method recursively. E.g. 50 points → 26 → 2 over two passes, then the
        // else branch finishes the chain.
        string key = CSVDataInfo.CollectionForOthersInformation[type].CollectionKeyForSetInfo;
        var num0 = DataEncryption.Get(key, 0);
        if (num0 >= CommonTools.LevelUpAndEnergyLimit)
        {
            AddTheCollectionInNum(key, (int)-CommonTools.LevelUpAndEnergyLimit);
            switch (type)
            {
                //人物满足条件
                case (int)CollectionForType.CharacterLvUp:
                    {
                        AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo, 1);
                        ShowTheUpgradeHeroUi(1, action);
                        break;
                    }
                //宝石满足条件
                case (int)CollectionForType.Jewel:
                    {
                        // Energy goes through AddTheCollectionInNum, so nothing is added when
                        // energy is already at 5 or more, though the popup still shows.
                        AddTheCollectionInNum(EnegryInformationKey, 1);
                        ShowTheTipsForGetEnergy(
                            CSVDataInfo.Language(146),
                            CSVDataInfo.Language(147),
                             string.Empty, EnegryIconName, () =>
                             {
                                 ShowTheTipsForLevelUpGetObject((int)CollectionForType.Jewel,
                                     CSVDataInfo.Language(14),
                                     CSVDataInfo.Language(141),
                                     string.Empty,
                                     CSVDataInfo.CollectionForOthersInformation[(int)CollectionForType.Jewel].CollectionIconName,
                                     () =>
                                     {
                                         SureToShowTheLevelUpOrEnergyCollection(type, action);
                                     },
                                     0);
                             });
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            SoundControl.Instance.PlaySound(SoundControl.SM01_052_SE, SoundControl.BaseSoundVolumeNum);
            CommonTools.HumanSound("s_moon_029");
        }
        else
        {
            // Below the threshold the chain ends: the caller's action runs and input is unlocked
            // with CanPlayNow.
            if (action != null)
            {
                action();
            }
            CanPlayNow();
        }
    }

    public static void ShowTheUpgradeHeroUi(int type, [CanBeNull] UnityAction action)
    {
        // Both branches wrap the action so input is unlocked after it runs; type is passed through
        // to the panel.
        if (ClectUiForShowAllHeroHadManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            ClectUiForShowAllHeroHadManager menu = ResourceManager.CreateAndSetTheUi<ClectUiForShowAllHeroHadManager>(canvas.transform, "ClectUiForShowAllHeroHad_UIManagerGameObject", (int)SceneLvMenberOrderType.OrderForPurchesHaveContentsUi);
            menu.Init(() =>
            {
                if (action != null)
                {
                    action();
                }
                CanPlayNow();
            }, type);
        }
        else
        {
            ClectUiForShowAllHeroHadManager.Instance.Init(() =>
            {
                if (action != null)
                {
                    action();
                }
                CanPlayNow();
            }, type);
        }
    }

    /// <summary>
    /// Reuses the same panel class for a title and message, created from a different prefab name
    /// and sort order when absent.
    /// </summary>
    public static void ShowTheUpgradeHeroUi(string title,string msg )
    {
        if (ClectUiForShowAllHeroHadManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            ClectUiForShowAllHeroHadManager menu = ResourceManager.CreateAndSetTheUi<ClectUiForShowAllHeroHadManager>(canvas.transform, "BulletinUiManager", (int)SceneLvMenberOrderType.OrderForBullentinUi);
            menu.Init(title, msg, null);
        }
        else
        {
            ClectUiForShowAllHeroHadManager.Instance.Init(title, msg, null);
        }
    }

    /// <summary>
    /// 增加某种属性
    /// </summary>
    /// <param name="key0"></param>
    /// <param name="numAdd"></param>
    public static void AddTheCollectionInNum(string key0, int numAdd)
    {
        // Adds to a stored counter, plays a sound and refreshes map UI. A zero amount returns with
        // no write and no sound.
        if (numAdd == 0)
        {
            return;
        }
        int thisCollectionNumber = GetTheCollectionNumber(key0);
        int num = thisCollectionNumber + numAdd;
        // Energy rules: a gain is refused when energy is already at MaxEnegryNumber or more, a
        // loss is refused at 0 or less, and _curEnergy follows the result. The check looks at the
        // current value only, so 4 + 3 stores 7 while 5 + 1 stores nothing.
        if (key0 == EnegryInformationKey)
        {
            //关卡内体力增加的时候处理
            if (thisCollectionNumber >= CommonTools.MaxEnegryNumber && numAdd >= 0)
            {
                _curEnergy = thisCollectionNumber;
                return;
            }
            else if (numAdd < 0 && thisCollectionNumber <= 0)
            {
                _curEnergy = thisCollectionNumber;
                return;
            }
            else if (numAdd > 0 && IsThisSceneIsNeed(SceneManager.SceneMap))
            {
                SoundControl.Instance.PlaySound("SM01_019_SE", SoundControl.BaseSoundVolumeNum);
            }
            _curEnergy = num;
        }
        else
        {
            // Non-energy keys play a gain or loss sound in every scene.
            SoundControl.Instance.PlaySound(numAdd > 0 ? "SM01_017_SE" : "SM01_018_SE", SoundControl.BaseSoundVolumeNum);
        }

        DataEncryption.Set(key0, num);
        // On the map the energy display and the level-up button are refreshed when their keys
        // change.
        if (IsThisSceneIsNeed(SceneManager.SceneMap) && MapUiManager.Instance != null)
        {
            if (key0 == EnegryInformationKey)
            {
                MapUiManager.Instance.SetTheEnegryNum();
            }

            //跳转的设置
            if (key0 == CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo)
            {
                MapUiManager.Instance.ShowTheButtonOfLevelUp();
            }
        }
    }

    /// <summary>
    /// 获取当前的收集数量
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int GetTheCollectionNumber(string key)
    {
        // Default when nothing is stored: energy 5, jewels 0, any other key 0.
        int newValueNum = 0;
        switch (key)
        {
            case EnegryInformationKey:
                {
                    newValueNum = MaxEnegryNumber;
                    break;
                }
            case JewelInformationKey:
                {
                    newValueNum = DefaltJewelNums;
                    break;
                }
            default:
                {
                    break;
                }
        }
        return DataEncryption.Get(key, newValueNum);
    }

    /// <summary>
    /// 获取当前关卡的名字
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetTheTipsNameCurrentLevel(string level)
    {
        // Activity levels use their own play label. Branch ids have '_' replaced by '-', e.g.
        // "4_1" → "4-1", inserted at '#' in language entry 48.
        if (ActiveLevelTools.IsTheLevelActive(level))
        {
            return CSVDataInfo.Language(48).Replace("#", ActiveLevelTools.GetTheActivePlayLevel(level));
        }
        if (CommonTools.GetTheLevel(level).y > 0)
        {
            level = level.Replace("_", "-");
            return CSVDataInfo.Language(48).Replace("#", level);
        }
        else
        {
            return CSVDataInfo.Language(48).Replace("#", level);
        }
    }

    /// <summary>
    /// 设置道具购买数量
    /// </summary>
    /// <param name="propsType"></param>
    /// <param name="numNow"></param>
    public static void SetTheToolsNumInformation(PropsType propsType, int numNow)
    {
        int index = (int)propsType;
        SetTheToolsNumInformation(index, numNow);
    }

    /// <summary>
    /// 改变当前道具的数量,用于道具结算购买的方式
    /// </summary>
    /// <param name="toolsIndex"></param>
    /// <param name="numNow"></param>
    public static void SetTheToolsNumInformation(int toolsIndex, int numNow)
    {
        // The old count is read first to choose the sound. On the map only a gain plays a sound;
        // elsewhere a gain or a loss each plays one, and an unchanged count plays the loss sound.
        var num0 = GetTheToolsNumInformation(toolsIndex);
        OnlySetTheToolsNums(toolsIndex, numNow);
        if (IsThisSceneIsNeed(SceneManager.SceneMap))
        {
            if (num0 < numNow)
            {
                SoundControl.Instance.PlaySound(SoundControl.SM01_023_SE, SoundControl.BaseSoundVolumeNum);
            }

            return;
        }
        SoundControl.Instance.PlaySound(num0 < numNow ? SoundControl.SM01_023_SE : "SM01_024_SE", SoundControl.BaseSoundVolumeNum);
    }

    /// <summary>
    /// 单纯修改道具的数量
    /// </summary>
    /// <param name="toolsIndex"></param>
    /// <param name="numNow"></param>
    public static void OnlySetTheToolsNums(int toolsIndex, int numNow)
    {
        // Stores without sound or UI; the key is "toolsNum" + index.
        DataEncryption.Set(GetkeyForTheTool(toolsIndex), numNow);
    }

    /// <summary>
    /// 获取当前道具数量
    /// </summary>
    /// <param name="propsType"></param>
    /// <returns></returns>
    public static int GetTheToolsNumInformation(PropsType propsType)
    {
        int index = (int)propsType;
		// Any exception, including an index past the ToolsNum defaults, yields 0.
		try
		{
			return GetTheToolsNumInformation(index);
		}
		catch (Exception)
		{
			return 0;
		}
    }

    public static int GetTheToolsNumInformation(int index)
    {
        // The default comes from ToolsNum, so an index outside 0–7 throws.
        return DataEncryption.Get(GetkeyForTheTool(index), ToolsNum[index]);
    }

    public static string GetkeyForTheTool(int index)
    {
        return "toolsNum" + index;
    }

    /// <summary>
    /// 获取当前关卡地图
    /// </summary>
    /// <returns></returns>
    public static int GetTheHighLevelNow()
    {
        // Highest main level number with at least one star in the local records, activity levels
        // excluded.
        List<string> levelkeys = DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber);
        return SetTheHigLevel(levelkeys);
    }

    //获取当前最高特定类型的关卡数
    public static int GetTheHighLevelNow(string key)
    {
        // Same computation over the server-side lists selected by key.
        List<string> levelkeys = DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber, key);
        return SetTheHigLevel(levelkeys, key);
    }

    private static int SetTheHigLevel(List<string> levelKeys, string keyforSever = null)
    {
        if (levelKeys == null || levelKeys.Count < 1)
        {
            return 0;
        }
        // Keeps keys with stars above 0, drops those containing "ac", and takes the main number:
        // keys "3", "4_1", "5" with stars only on "3" and "4_1" give 3 and 4 → 4. Nothing left
        // returns 0.
        List<float> levelString =
            levelKeys.Where(key => GetTheInfoOfLevel(key, (int)LevelType.Stars, keyforSever) > 0).
                Where(id => !id.Contains("ac")).
                Select(x => GetTheLevel(x).x).ToList();

        if (levelString.Count == 0)
        {
            return 0;
        }
        //排除活动关卡后 0
        return (int) levelString.Max();
    }

    public static Vector3 GetTheLevel(string curLevelStr)
    {
        // Activity ids containing "ac" use parts 3, 2 and 1 as x, y, z, e.g. "ac_1_2_3" → (3,2,1).
        // Branch ids "4_1" → (4,1,0); plain ids "5" → (5,0,0). A non-numeric part makes int.Parse
        // throw.
        string[] levels = curLevelStr.Split('_');

        if (curLevelStr.Contains("ac"))
        {
            return new Vector3(int.Parse(levels[3]), int.Parse(levels[2]), int.Parse(levels[1]));
        }

        if (curLevelStr.Contains(CommonTools.CharForBranchLevel))
        {
            return new Vector2(int.Parse(levels[0]), int.Parse(levels[1]));
        }
        else
        {
            return new Vector2(int.Parse(levels[0]), 0);
        }
    }

    public static string GetLastLevel()
    {
        // Activity scenes keep their own last level; otherwise the stored one is used, defaulting
        // to the current level.
        if (ActiveLevelTools.IsThisScenceForActive)
        {
            return ActiveLevelTools.GetLastLevel();
        }
        return DataEncryption.Get(KeyForTheMapLevelLastGame, GameManager.Instance.CurLevelStr);
    }

    public static void SetTheLastLevel(string lastLevel)
    {
        // Activity scenes and ids containing "ac" go to ActiveLevelTools. Level "1" is not stored,
        // so a previously stored level stays in place.
        if (ActiveLevelTools.IsThisScenceForActive||lastLevel.Contains("ac"))
        {
            ActiveLevelTools.SetTheLastLevel(lastLevel);
            return;
        }
        if (lastLevel == "1")
        {
            return;
        }
        DataEncryption.Set(KeyForTheMapLevelLastGame, lastLevel);
    }

    public static void SetThePrepareLastLevel(string level)
    {
        // The prepare and has-moved levels are kept per scene kind: ActiveLevelTools for activity
        // scenes, DataEncryption otherwise, with the getters defaulting to "1".
        if (ActiveLevelTools.IsThisScenceForActive)
        {
            ActiveLevelTools.SetThePrepareLastLevel(level);
        }
        else
        {
            DataEncryption.Set(KeyForTheMapLevelLastGameForLinghting, level);
        }
    }

    public static string GetThePrepareLastLevel()
    {
        if (ActiveLevelTools.IsThisScenceForActive)
        {
            return ActiveLevelTools.GetThePrepareLastLevel();
        }
        else
        {
            return DataEncryption.Get(KeyForTheMapLevelLastGameForLinghting, "1");
        }
    }

    public static void SetTheLevelHadMovetoPrepareLastLevel(string level)
    {
        if (ActiveLevelTools.IsThisScenceForActive)
        {
            ActiveLevelTools.SetTheLevelHadMovetoPrepareLastLevel(level);
        }
        else
        {
            DataEncryption.Set(KeyForHadMoveToTheMapLevelLastGameForLinghting, level);
        }
    }

    public static string GetTheLevelHadMovetoPrepareLastLevel()
    {
        if (ActiveLevelTools.IsThisScenceForActive)
        {
            return ActiveLevelTools.GetTheLevelHadMovetoPrepareLastLevel();
        }
        else
        {
            return DataEncryption.Get(KeyForHadMoveToTheMapLevelLastGameForLinghting, "1");
        }
    }

    public static Transform GetTheCurLevelTransform(string key)
    {
        // An unregistered key falls back to the first level ("1", or the activity's first level).
        // If that is also missing, a message is logged and a new empty GameObject named after the
        // key is created in the scene and returned.
        string firstInfo = ActiveLevelTools.IsThisScenceForActive ? ActiveLevelTools.ActiveFirstLevel() : "1";
        key = LevelPlaceDictionary.ContainsKey(key) ? key : firstInfo;
        if (LevelPlaceDictionary.ContainsKey(key))
        {
            return LevelPlaceDictionary[key].transform;
        }
        else
        {
            Debug.Log("key [" + key + "] is Not In the LevelPlaceDictionary  !!!");
            return new GameObject(key).transform;
        }
    }


    public static Transform GetTheboxPlaceTransform(int index)
    {
        // An unknown box index falls back to "Box_0", which must be registered or the lookup
        // throws.
        string key = "Box_" + index;
        key = BoxPlaceDictionary.ContainsKey(key) ? key : "Box_0";
        return BoxPlaceDictionary[key].transform;
    }

    public static Transform GetTheLevelLockPlaceTransform(int index)
    {
        // Same fallback for level-lock butterflies, to index 0.
        string key = KeyForButterflyLevelLock + index;
        key = ButterflyPlaceDictionary.ContainsKey(key) ? key : "ButterflyForLevelLock_0";
        return ButterflyPlaceDictionary[key].transform;
    }

    /// <summary>
    /// 当前关卡的信息获取
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, string> LevelInfoDictionary(string keyForSever = null)
    {
        // The start scene always rereads storage, and other scenes reuse the cache;
        // AddLevelInfoToList clears it after each write. A server key reads into its own dictionary.
        if (keyForSever == null && !IsThisSceneIsNeed(SceneManager.SceneStart) && _leveInfoDictionary.Count > 0)
        {
            return _leveInfoDictionary;
        }
        // Without a server key the shared cache is refilled in place; with one, a new dictionary
        // is built and not cached.
        Dictionary<string, string> levelInfoDictionary = keyForSever == null ? _leveInfoDictionary : new Dictionary<string, string>();
        List<string> levelinfos = keyForSever == null ? DataEncryption.GetDatasFromList<string>(KeyOfLevelInfo) :
            DataEncryption.GetDatasFromList<string>(KeyOfLevelInfo, keyForSever);
        List<string> levelkeys = keyForSever == null ? DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber) :
            DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber, keyForSever);

        // Missing lists yield the dictionary as it stands, empty on a fresh save.
        if (levelkeys == null || levelinfos == null)
        {
            return levelInfoDictionary;
        }

        int count = levelkeys.Count;
        if (count <= 0)
        {
            return levelInfoDictionary;
        }
        // Keys and infos are parallel lists, so info i belongs to key i; a repeated key keeps the
        // later info.
        for (int i = 0; i < count; i++)
        {
            string levelKey = levelkeys[i];
            string levelInfo = levelinfos[i];
            if (levelInfoDictionary.ContainsKey(levelKey))
            {
                levelInfoDictionary[levelKey] = levelInfo;
            }
            else
            {
                levelInfoDictionary.Add(levelKey, levelInfo);
            }
        }
        return levelInfoDictionary;
    }

    public static int GetTheInfoOfLevel(string level, int type = (int)LevelType.Stars, string keyForSever = null)
    {
        // Returns one numeric field of a level's record. "3@1200@1" splits on '@' into stars,
        // score and lock flag, and type is the index, so type 1 gives 1200. An unknown level,
        // missing field or empty field gives 0.
        if (string.IsNullOrEmpty(level) || !LevelInfoDictionary(keyForSever).ContainsKey(level))
        {
            return 0;
        }

        // Without a server key the second call returns the cache filled by the first.
        string[] datas = LevelInfoDictionary(keyForSever)[level].Split(CharForTheLevelInfo);
        if (type >= datas.Length)
        {
            return 0;
        }
        string v = datas[type];
        return string.IsNullOrEmpty(v) ? 0 : int.Parse(v);
    }

    public static List<string> LevelKeysForThisGame
    {
        get
        {
            // Levels whose record improved, appended by GetTheMaxInfo.
            return DataEncryption.GetDatasFromList<string>(KeyOfForCurLevelString);
        }
    }
    /// <summary>
    /// 设置关卡的的所有数据信息
    /// </summary>
    /// <param name="level"></param>
    /// <param name="star"></param>
    /// <param name="score"></param>
    /// <param name="isLock"></param>
    public static void AddLevelInfoToList(string level, long star, long score, int isLock,bool onlyDownData = false)
    {
        // The merged record is built while the cache still holds the old values it compares
        // against; clearing comes after the write.
        string info = SetTheInfoToString(level, star, score, isLock, onlyDownData);
        List<string> levelkeys = DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber);
        List<string> leveinfos = DataEncryption.GetDatasFromList<string>(KeyOfLevelInfo);

        // An existing level is replaced at the same index; a new one is appended to both lists so
        // they stay parallel.
        if (levelkeys.Contains(level) && LevelInfoDictionary(null).ContainsKey(level))
        {
            int index = levelkeys.IndexOf(level);
            leveinfos[index] = info;
        }
        else
        {
            levelkeys.Add(level);
            leveinfos.Add(info);
        }
        DataEncryption.SetDatasInList(KeyOfLevelNumber, levelkeys);
        DataEncryption.SetDatasInList(KeyOfLevelInfo, leveinfos);
        // Cleared so the next LevelInfoDictionary call rereads the lists just written.
        _leveInfoDictionary.Clear();

        // Server downloads stop here; local results with any stars or score refresh the map
        // ranking for the level.
        if (onlyDownData)
        {
            return;
        }
        if (star != 0 || score != 0)
        {
            PlayerDataUtil.RefreshMapRankingList(level);
        }
    }
    /// <summary>
    /// 当前获取的数据信息转变为字符串
    /// </summary>
    /// <param name="level"></param>
    /// <param name="star"></param>
    /// <param name="score"></param>
    /// <param name="isLock"></param>
    /// <returns></returns>
    private static string SetTheInfoToString(string level, long star, long score, int isLock,bool onlyDownData = false)
    {
        //向当前的关卡的本地存储
        string info = string.Empty;
        // Builds "stars@score@lock" one field at a time, each call appending to the previous
        // string.
        string info0 = GetTheMaxInfo(level, star, info, (int)LevelType.Stars, onlyDownData);
        string info1 = GetTheMaxInfo(level, score, info0, (int)LevelType.TimeOfFinish, onlyDownData);
        string info2 = GetTheMaxInfo(level, isLock, info1, (int)LevelType.IsHasBeing, onlyDownData);
        return info2;
    }

    /// <summary>
    /// 赋值最大关卡数值
    /// </summary>
    /// <param name="level"></param>
    /// <param name="numCur"></param>
    /// <param name="str"></param>
    /// <param name="type"></param>
    private static string GetTheMaxInfo(string level, long numCur, string str, int type, bool onlyDownData = false)
    {
        //这里必须要判断下最大值
        System.Text.StringBuilder info = new System.Text.StringBuilder();
        // Server data (onlyDownData) is written as given; local data keeps the larger of new and
        // stored, e.g. stored 2 stars and new 1 keeps 2.
        info.Append(str);
        if (onlyDownData)
        {
            info.Append(numCur);
        }
        else
        {
            int num = GetTheInfoOfLevel(level, type);
            if (numCur > num)
            {
                info.Append(numCur);

                //这里是为了增加关卡以后的单个关卡改变的记录
                List<string> levelChange = DataEncryption.GetDatasFromList<string>(KeyOfForCurLevelString);
                // The first improvement of a level adds it once to the changed-levels list and
                // sets temp commit type 2.
                if (!levelChange.Contains(level))
                {
                    levelChange.Add(level);
                    DataEncryption.SetDatasInList(KeyOfForCurLevelString, levelChange);
                    PlayerDataUtil.SetTempCommitType(2);
                }
            }
            else
            {
                info.Append(num);
            }
        }

        // A separator follows every field except the lock flag, which comes last.
        if (type != (int)LevelType.IsHasBeing)
        {
            info.Append(CharForTheLevelInfo);
        }
        str = info.ToString();
        return str;
    }

    /// <summary>
    /// 设置并隐藏某些物体
    /// </summary>
    /// <returns></returns>
    public static void SetTheObjsActive(GameObject objGameObject, bool isActive, [CanBeNull]UnityAction action, int playOutSound = (int)MusicState.PlayInMusic)
    {
        // Pop animation over 0.1 s. Showing: parent and object activated, moved to the top
        // sibling, scaled 1.5 → 1.1. Hiding: 1.1 → 1.5, then deactivated. DoesInTheUiShowAnimation
        // stays true until the tween completes.
        DoesInTheUiShowAnimation = true;
        Vector3 v3First = isActive ? Vector3.one * 1.5f : Vector3.one * 1.1f;
        objGameObject.transform.localScale = v3First;
        Vector3 v3Last = isActive ? Vector3.one * 1.1f : Vector3.one * 1.5f;

        var canvasObj = objGameObject.transform.parent.gameObject;
        if (isActive)
        {
            canvasObj.SetActive(true);
            objGameObject.SetActive(true);
            objGameObject.transform.SetAsLastSibling();
            var tweenr = objGameObject.transform.DOScale(v3Last, 0.1f);
            // SetUpdate(true) runs the tween on unscaled time, so it completes even while
            // Time.timeScale is 0.
            tweenr.SetUpdate(true);
            tweenr.SetEase(Ease.InBack);
            tweenr.OnComplete(() =>
            {
                if (playOutSound == (int)MusicState.PlayInMusic)
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_015_SE, SoundControl.BaseSoundVolumeNum);
                }
                if (action != null)
                {
                    action();
                }
                DoesInTheUiShowAnimation = false;
            });
        }
        else
        {
            var tweenr = objGameObject.transform.DOScale(v3Last, 0.1f);
            tweenr.SetUpdate(true);
            tweenr.SetEase(Ease.InBack);
            tweenr.OnComplete(() =>
            {
                objGameObject.SetActive(false);
                if (playOutSound == (int)MusicState.PlayInMusic)
                {
                    SoundControl.Instance.PlaySound(SoundControl.SM01_014_SE, SoundControl.BaseSoundVolumeNum);
                }
                if (action != null)
                {
                    action();
                }
                DoesInTheUiShowAnimation = false;
            });
        }
    }


    public static void AskSeviceForHeroListsUi(UnityAction action)
    {
        if (action != null)
        {
            // The action is run at once when given; no request is made here.
            action();
        }
    }

    /// <summary>
    /// 修改图片
    /// </summary>
    /// <param name="myImage"></param>
    /// <param name="sprite"></param>
    public static void SetTheSpriteOfImage(this Image myImage, [CanBeNull] Sprite sprite)
    {
        // A null image logs a warning instead of throwing; a null sprite is assigned as is.
        if (myImage != null)
        {
            myImage.sprite = sprite;
        }
        else
        {
            Debug.LogWarning(" Image  is  null  ! ");
        }
    }
    public static void SetTheSpriteOfImage(RawImage myImage, [CanBeNull] Texture sprite)
    {
        if (myImage != null)
        {
            myImage.texture = sprite;
        }
        else
        {
            Debug.LogWarning(" Image  is  null  ! ");
        }
    }

    public static void SetTheSpriteOfImage(SpriteRenderer myImage, [CanBeNull] Sprite sprite)
    {
        if (myImage != null)
        {
            myImage.sprite = sprite;
        }
        else
        {
            Debug.LogWarning(" Image  is  null  ! ");
        }
    }

    /// <summary>
    /// 修改图片
    /// </summary>
    /// <param name="myImage"></param>
    /// <param name="sprite"></param>
    /// <param name="isSet"></param>
    public static void SetTheSpriteOfImage(Image myImage, [CanBeNull] Sprite sprite, bool isSet)
    {
        if (myImage != null)
        {
            myImage.sprite = sprite;
            // isSet resizes the image to the sprite's native size after assigning it.
            if (isSet)
            {
                myImage.SetNativeSize();
            }
        }
        else
        {
            Debug.LogWarning(" Image  is  null  ! ");
        }
    }

    /// <summary>
    /// 修改文本
    /// </summary>
    /// <param name="myText"></param>
    /// <param name="names"></param>
    public static void SetTheTextString<T>(Text myText, T names)
    {
        // Uses the default text colour.
        SetTheTextString(myText, names, true);
    }

    /// <summary>
    /// 设置文字，文字是不是需要标准字体
    /// </summary>
    /// <param name="myText"></param>
    /// <param name="names"></param>
    /// <param name="isUseNormalColor"></param>
    public static void SetTheTextString<T>(Text myText, T names, bool isUseNormalColor)
    {
		if (myText == null)
		{
			return;
		}
        // Null content becomes empty text; anything else is shown through ToString.
        myText.text = names == null ? string.Empty : names.ToString();
        myText.color = isUseNormalColor ? TextColor : Color.white;
        SetTheFontStyle(myText, names);
    }

    public static void SetTheTextString<T>(Text myText, T names, bool isUseNormalColor, float useEditorColor)
    {
        if (myText == null)
        {
            return;
        }
        // Leaves the text colour unchanged.
        myText.text = names == null ? string.Empty : names.ToString();
        SetTheFontStyle(myText, names);
    }

    /// <summary>
    /// 修改文本
    /// </summary>
    /// <param name="myText"></param>
    /// <param name="names"></param>
    /// <param name="CurColor"></param>
    public static void SetTheTextString<T>(Text myText, T names, Color CurColor)
    {
        if (myText == null)
        {
            return;
        }
        myText.text = names == null ? string.Empty : names.ToString();
        myText.color = CurColor;
        SetTheFontStyle(myText, names);
    }

    public static void SetTheTextString<T>(Text myText, T names, int size)
    {
        if (myText == null)
        {
            return;
        }
        // Sets text and default colour first, then the font size.
        SetTheTextString(myText, names);
        myText.fontSize = size;
    }

    /// <summary>
    /// 修改文本
    /// </summary>
    /// <param name="myText"></param>
    /// <param name="names"></param>
    /// <param name="curColor"></param>
    public static void SetTheTextString<T>(Text myText, T names, int size, Color curColor)
    {
        if (myText == null)
        {
            return;
        }
        // Best fit is turned on with size as its maximum before the text and colour are set.
        myText.resizeTextForBestFit = true;
        myText.resizeTextMaxSize = size;
        SetTheTextString(myText, names, curColor);
    }

    /// <summary>
    /// 文本进行设置
    /// </summary>
    /// <param name="myText"></param>
    /// <param name="str"></param>
    private static void SetTheFontStyle<T>(Text myText, [CanBeNull]T str)
    {
        // Empty content leaves the font untouched.
        if (str == null || string.IsNullOrEmpty(str.ToString()))
        {
            return;
        }

        Font bFont = BaseFont;
        if (myText == null || bFont == null)
        {
            return;
        }
        // Both branches finish the same way; the else branch first switches to BaseFont. Flipping
        // resizeTextForBestFit and setting it back leaves the setting unchanged, while each change
        // marks the Text for a rebuild.
        if (myText.font == bFont)
        {
            myText.supportRichText = true;
            bool canFilter = myText.resizeTextForBestFit;
            myText.resizeTextForBestFit = !myText.resizeTextForBestFit;
            myText.resizeTextForBestFit = canFilter;
        }
        else
        {
            myText.font = bFont;
            myText.supportRichText = true;
            bool canFilter = myText.resizeTextForBestFit;
            myText.resizeTextForBestFit = !myText.resizeTextForBestFit;
            myText.resizeTextForBestFit = canFilter;
        }
    }

    /// <summary>
    /// 设置按钮回调
    /// </summary>
    /// <param name="myButton"></param>
    /// <param name="action"></param>
    public static void SetTheButtonListener(Button myButton, UnityAction action)
    {
        if (myButton == null)
        {
            return;
        }
        // The click-animation component is added once per button; RemoveAllListeners leaves only
        // this action on the button.
        if (myButton.GetComponent<OnClickButtonAnimationManager>() == null)
        {
            myButton.gameObject.AddComponent<OnClickButtonAnimationManager>();
        }
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(action);
    }

    /// <summary>
    /// 设置RectTransform的轴心点
    /// </summary>
    /// <param name="rectTransform"></param>
    private static void SetThePivot(RectTransform rectTransform)
    {
        Vector2 piv = new Vector2(0.5f, 0.5f);
        rectTransform.pivot = piv;
        rectTransform.anchorMax = piv;
        rectTransform.anchorMin = piv;
    }

    public static void SetTheButtonListener(Button myButton, UnityAction action, bool isPlayAnimation)
    {
        if (myButton == null)
        {
            return;
        }
        // Replaces the listeners like the two-argument overload, but adds no click-animation
        // component.
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(action);
    }

    public static void SetTheEventListener(UnityEvent myEvent, UnityAction action)
    {
        if (myEvent == null || action == null)
        {
            return;
        }
        // Removing first keeps the same delegate from being registered twice.
        myEvent.RemoveListener(action);
        myEvent.AddListener(action);
    }

    /// <summary>
    /// 获取当前画布
    /// </summary>
    /// <returns></returns>
    public static Canvas GetTheCanvas()
    {
        // The cached canvas is reused while it exists; Unity's null check also treats a destroyed
        // canvas as null.
        if (TheCanvas != null && TheCanvas.transform != null)
        {
            return TheCanvas;
        }
        // Otherwise the first non-world-space canvas whose name contains "Canvas" is used.
        TheCanvas = UnityEngine.Object.FindObjectsOfType<Canvas>().FirstOrDefault(s => s.name.Contains("Canvas") && s.renderMode != RenderMode.WorldSpace);

        if (TheCanvas != null)
        {
            return TheCanvas;
        }
        // With no match, a new screen-space overlay canvas is created and cached.
        TheCanvas = new GameObject("Cancas").AddComponent<Canvas>();
        TheCanvas.renderMode = RenderMode.ScreenSpaceOverlay;

        return TheCanvas;
    }


    /// <summary>
    /// 射线检测
    /// </summary>
    /// <param name="enable"></param>
    public static void SetTheCanvasRaycastEnable(bool enable = true)
    {
        if (GetTheCanvas() != null)
        {
            // Turning the raycaster off stops the canvas from receiving UI clicks; a canvas
            // without one is left alone.
            GraphicRaycaster graphicRaycaster = GetTheCanvas().GetComponent<GraphicRaycaster>();
            if (graphicRaycaster != null)
            {
                graphicRaycaster.enabled = enable;
            }
        }
    }

    public static bool IsGuideUiManagerUseRaycast
    {
        get
        {
            // False when no guide is open.
            return GuideUiManager.Instance != null && GuideUiManager.Instance.IsBackImageUseRaycast;
        }
        set
        {
            if (GuideUiManager.Instance != null)
            {
                GuideUiManager.Instance.IsBackImageUseRaycast = value;
            }
        }
    }

    /// <summary>
    /// 设置背景音乐的状态
    /// </summary>
    /// <param name="myButton"></param>
    public static void SetTheBgMusicState(Component myButton)
    {
        float volume = SoundControl.Instance.VolumeSoundBG;
        Image image = myButton.GetComponent<Image>();
        // Toggle: a background volume of 0 becomes 1, anything else becomes 0, and the button
        // sprite follows.
        InitTheMusicState(Math.Abs(volume) <= 0 ? 1 : 0, image);
    }

    /// <summary>
    /// 设置背景音乐的状态
    /// </summary>
    /// <param name="volume"></param>
    /// <param name="image"></param>
    public static void InitTheMusicState(float volume, Image image)
    {
        SoundControl.Instance.VolumeSoundBG = volume;
        string st = volume > 0 ? "button_music_ON" : "button_music_OFF";
        SetTheSpriteOfImage(image, ResourceManager.SpriteOfHero(st));
    }


    /// <summary>
    /// 设置音效的状态
    /// </summary>
    /// <param name="myButton"></param>
    public static void SetTheSoundState(Component myButton)
    {
        float volume = SoundControl.Instance.VolumeSound;
        Image image = myButton.GetComponent<Image>();
        // Same toggle for sound effects.
        InitTheSoundState(Math.Abs(volume) <= 0 ? 1 : 0, image);
    }

    /// <summary>
    /// 通过按钮或者该图标直接改变音效的状态
    /// </summary>
    /// <param name="volume"></param>
    /// <param name="image"></param>
    public static void InitTheSoundState(float volume, Image image)
    {
        SoundControl.Instance.VolumeSound = volume;
        string st = volume > 0 ? "button_sound_ON" : "button_sound_OFF";
        SetTheSpriteOfImage(image, ResourceManager.SpriteOfHero(st));
    }

    /// <summary>
    /// 播放开关按钮的音效
    /// </summary>
    /// <param name="volume"></param>
    private static void PlayTheSoundState(float volume)
    {
        string st = volume > 0 ? "SM01_025_SE" : "SM01_026_SE";
        SoundControl.Instance.PlaySound(st, SoundControl.BaseSoundVolumeNum);
    }

    /// <summary>
    /// 公告开启
    /// </summary>
    /// <param name="myButton"></param>
    public static void SetTheNoticeState(Component myButton)
    {
        // The notice setting defaults to 1 (shown). It is toggled, the on/off sound played, the
        // value saved and the sprite updated.
        int volume = DataEncryption.Get(KeyOfIsShowNotice, 1);
        Image image = myButton.GetComponent<Image>();

        int value = Math.Abs(volume) <= 0 ? 1 : 0;
        PlayTheSoundState(value);
        DataEncryption.Set(KeyOfIsShowNotice, value);
        InitTheNoticeState(image);
    }

    public static void InitTheNoticeState(Image image)
    {
        int volume = DataEncryption.Get(KeyOfIsShowNotice, 1);
        string st = volume > 0 ? "button_notice_ON" : "button_notice_OFF";
        SetTheSpriteOfImage(image, ResourceManager.SpriteOfHero(st));
    }

	/// <summary>
	/// 规范化
	/// </summary>
	/// <param name="lei">Lei.</param>
	/// <param name="parentTrans">Parent trans.</param>
	/// <param name="childPrefab">Child prefab.</param>
	/// <param name="countNeed">Count need.</param>
	public static List<Transform> AddChildrenInLayoutGroup<T>(Type lei, Transform parentTrans, Transform childPrefab, int countNeed)
	{
		// Reuses components of type lei in parentTrans's hierarchy, inactive ones included, and
		// GetComponentsInChildren also counts the parent itself if it has one. Extras are hidden;
		// a shortfall is spawned from the pool and parented. E.g. 3 found and 5 needed → 3 reused,
		// 2 spawned.
		int childCount = parentTrans.GetComponentsInChildren(lei, true).Length;

		List<Transform> returnValue = new List<Transform>();
		if (childCount > countNeed)
		{
			for (int i = 0; i < childCount; i++)
			{
				Component tran = parentTrans.GetComponentsInChildren(lei, true)[i];
				if (i < countNeed)
				{
					tran.gameObject.SetActive(true);
					returnValue.Add(tran.transform);
				}
				else
				{
					tran.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for (int i = 0; i < countNeed; i++)
			{
				if (i < childCount)
				{
					Component tran = parentTrans.GetComponentsInChildren(lei, true)[i];
					tran.gameObject.SetActive(true);
					returnValue.Add(tran.transform);
				}
				else
				{
					Transform tran = ResourceManager.MyPools.Spawn(childPrefab);
					tran.SetParent(parentTrans);
					tran.localScale = Vector3.one;
					tran.localPosition = Vector3.zero;
					returnValue.Add(tran);
				}
			}
		}
		return returnValue;
	}

    /// <summary>
    /// 规范化
    /// </summary>
    /// <param name="parentTrans"></param>
    /// <param name="childPrefab"></param>
    /// <param name="countNeed"></param>
    public static List<Transform> AddChildrenInLayoutGroup(Transform parentTrans, Transform childPrefab, int countNeed)
    {
        // Same scheme over direct children only: 5 children and 2 needed → 2 returned, 3 hidden.
        int childCount = parentTrans.childCount;

        List<Transform> returnValue = new List<Transform>();
        if (childCount > countNeed)
        {
            for (int i = 0; i < childCount; i++)
            {
                Transform tran = parentTrans.GetChild(i);
                if (i < countNeed)
                {
                    tran.gameObject.SetActive(true);
                    returnValue.Add(tran);
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < countNeed; i++)
            {
                if (i < childCount)
                {
                    Transform tran = parentTrans.GetChild(i);
                    tran.gameObject.SetActive(true);
                    returnValue.Add(tran);
                }
                else
                {
                    Transform tran = ResourceManager.MyPools.Spawn(childPrefab);
                    tran.SetParent(parentTrans);
                    tran.localScale = Vector3.one;
                    tran.localPosition = Vector3.zero;
                    returnValue.Add(tran);
                }
            }
        }
        return returnValue;
    }

    public static bool ContainsNonDigit(string str)
    {
        // True at the first character that is not a Unicode number; an empty string returns false.
        for (int i = 0, count = str.Length; i < count; i++)
        {
            if (!char.IsNumber(str[i]))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsThisSceneIsNeed(string name)
    {
        // Compares the loaded scene's name with the given name.
        return Application.loadedLevelName == name;
    }

    public static bool IsTheUnityEditoeMyNeed()
    {
        return true;
    }

    /// <summary>
    /// 字符串显示具体颜色状态
    /// </summary>
    /// <param name="color"></param>
    /// <param name="strValue"></param>
    /// <returns></returns>
    public static string GetTheColorStringNeed(string color, string strValue)
    {
        // e.g. ("#ff0000", "5") → "<color=#ff0000>5</color>", which renders as coloured text where
        // rich text is on.
        return "<color=" + color + ">" + strValue + "</color>";
    }

    /// <summary>
    /// 没有确定的提示
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="tipsInfor"></param>
    public static void ShowTheTipOnUi(string tipsName, string tipsInfor)
    {
        // Like the other Show helpers, this reuses the manager's Instance or creates it under the
        // shared canvas with a fixed sort order.
        if (TipsOnUiManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsOnUiManager menuManager = ResourceManager.CreateAndSetTheUi<TipsOnUiManager>(canvas.transform, "TipsOnUIManager", 8);
            menuManager.ShowTheTipOnUi(tipsName, tipsInfor);
        }
        else
        {
            TipsOnUiManager.Instance.ShowTheTipOnUi(tipsName, tipsInfor);
        }
    }

    /// <summary>
    /// 关闭没有确定的提示
    /// </summary>
    public static void CloseTheTipOnUi()
    {
        if (TipsOnUiManager.Instance == null)
        {
            return;
        }
        TipsOnUiManager.Instance.CloseTheTipOnUi();
    }


    /// <summary>
    /// 点击按钮旁边的弹窗方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="tipsInfor"></param>
    public static void ShowTheTipsOfButton(Vector3 posVector3, string tipsName, string tipsInfor, string buttonText, [CanBeNull]UnityAction action,[CanBeNull]UnityAction cancleAction, bool isShowCancel = true)
    {
        if (TipsOfButtonOnUiManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsOfButtonOnUiManager menuManager = ResourceManager.CreateAndSetTheUi<TipsOfButtonOnUiManager>(canvas.transform, "TipsOfButtonOnUiManager", 36);
            menuManager.ShowTheTipsOfButton(tipsName, tipsInfor, buttonText, action, cancleAction, isShowCancel);
            // Placed at posVector3 in local space, with the show effect played on both paths.
            menuManager.transform.localPosition = posVector3;
            CommonTools.PlayTheParticl(menuManager.transform, EffectForShowTheUiTable);
        }
        else
        {
            TipsOfButtonOnUiManager.Instance.ShowTheTipsOfButton(tipsName, tipsInfor, buttonText, action, cancleAction, isShowCancel);
            TipsOfButtonOnUiManager.Instance.transform.localPosition = posVector3;
            CommonTools.PlayTheParticl(TipsOfButtonOnUiManager.Instance.transform, EffectForShowTheUiTable);
        }
    }

    /// <summary>
    /// 关闭按钮旁边的弹窗
    /// </summary>
    public static void CloseTheTipsOfButtonOnUiManager()
    {
        if (TipsOfButtonOnUiManager.Instance == null)
        {
            return;
        }

        TipsOfButtonOnUiManager.Instance.CloseTheTipOnUi();
    }


    /// <summary>
    /// 通过List道具，关卡提示通告方式
    /// </summary>
    public static void ShowTheTipOnShowRewardListManager(string tipsName, string tipsInfor, UnityAction action)
    {
        if (TipOnShowRewardListManager.Instance == null)
        {
            // When no panel exists, ShowInitTheRewardList creates it and runs action; when one
            // exists, action is not run.
            ShowInitTheRewardList(action).ShowTheTipOnUi(tipsName, string.Empty);
        }
        else
        {
            TipOnShowRewardListManager.Instance.ShowTheTipOnUi(tipsName, string.Empty);
        }
    }

    public static TipOnShowRewardListManager ShowInitTheRewardList(UnityAction action)
    {
        // The action is invoked on both paths without a null check, so callers must pass one; it
        // runs once the panel exists.
        if (TipOnShowRewardListManager.Instance == null)
        {

        }
        else
        {
            action();
            return TipOnShowRewardListManager.Instance;
        }
        Canvas canvas = GetTheCanvas();
        TipOnShowRewardListManager menuManager = ResourceManager.CreateAndSetTheUi<TipOnShowRewardListManager>(canvas.transform, "TipOnShowRewardListManager", (int)SceneLvMenberOrderType.OrderForTipOnShowRewardListManager);
        action();
        return menuManager;
    }

    /// <summary>
    /// 关闭奖励列表提示
    /// </summary>
    public static void CloseTipOnShowRewardListManager()
    {
        if (TipOnShowRewardListManager.Instance)
        {
            TipOnShowRewardListManager.Instance.CloseTheTipOnUi();
        }
    }

    public static void ShowTheTipsForThisActionIsNoOpenNow()
    {
        // Fixed language entries for title, body and button texts.
        ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), CSVDataInfo.Language(0), CSVDataInfo.Language(35), CSVDataInfo.Language(36), null, null);
    }

    public static void ShowTheTipsForThisActionIsLoginOpen()
    {
        ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), CSVDataInfo.Language(298), CSVDataInfo.Language(35), CSVDataInfo.Language(36), null, null);
    }

    public static void ShowTheTipsForThisAction(int textNum, UnityAction action = null)
    {
        ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), CSVDataInfo.Language(textNum), CSVDataInfo.Language(35), CSVDataInfo.Language(36), action, null);
    }

    /// <summary>
    /// 没有确定按钮的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    public static void ShowTheTipsNoAction(string tipsName, string description)
    {
        if (TipsNoAction.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsNoAction button = ResourceManager.CreateAndSetTheUi<TipsNoAction>(canvas.transform, "TipsNoActionGameGameObject");
            button.Init(tipsName, description);
        }
        else
        {
            TipsNoAction.Instance.Init(tipsName, description);
        }
    }


    /// <summary>
    /// 确定或者取消之后的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="cancleText"></param>
    /// <param name="sureAction"></param>
    /// <param name="cancleAction"></param>
    public static void ShowTheTipsForSureButtonAnd(string tipsName, string description, string sureText, string cancleText = "", [CanBeNull]UnityAction sureAction = null, [CanBeNull]UnityAction cancleAction = null)
    {
        if (TipsForSureAndCancleAction.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsForSureAndCancleAction button = ResourceManager.CreateAndSetTheUi<TipsForSureAndCancleAction>(canvas.transform, "TipsForSureAndCancleActionGameGameObject");
            button.Init(tipsName, description, sureText, cancleText, sureAction, cancleAction);
        }
        else
        {
            TipsForSureAndCancleAction.Instance.Init(tipsName, description, sureText, cancleText, sureAction, cancleAction);
        }
    }


    /// <summary>
    /// 获得某个物体后提示的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForGetObject(string tipsName, string description, string sureText, string objectIconName, [CanBeNull]UnityAction sureAction = null)
    {
        // Loads the sprite by name and uses specAction 0.
        ShowTheTipsForGetObject(tipsName, description, sureText, ResourceManager.SpriteOfHero(objectIconName), sureAction, 0);
    }

    /// <summary>
    /// 获得某个物体后提示的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForGetObject(string tipsName, string description, string sureText, Sprite objectIcon, [CanBeNull]UnityAction sureAction, int specAction = 0)
    {
        // New popups use the continue-game sort order; an existing one is re-initialised in place.
        if (TipsForGetSomeObjectManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsForGetSomeObjectManager button = ResourceManager.CreateAndSetTheUi<TipsForGetSomeObjectManager>(canvas.transform, "TipsForGetSomeObjectManagerGameGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            button.Init(tipsName, description, sureText, objectIcon, sureAction, specAction);
        }
        else
        {
            TipsForGetSomeObjectManager.Instance.Init(tipsName, description, sureText, objectIcon, sureAction, specAction);
        }
    }

    /// <summary>
    /// 获得某个物体后提示的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="sureAction"></param>
    public static void ButterFlyTipsShow(string tipsName, string description, string sureText, Sprite objectIcon, [CanBeNull]UnityAction sureAction, int specAction = 0)
    {
        if (TipsForGetButterfliesKeyUiManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsForGetButterfliesKeyUiManager button = ResourceManager.CreateAndSetTheUi<TipsForGetButterfliesKeyUiManager>(canvas.transform, "TipsForGetButterfliesKeyUiManagerGameGameObject");
            button.Init(tipsName, description, sureText, objectIcon, sureAction, specAction);
        }
        else
        {
            TipsForGetButterfliesKeyUiManager.Instance.Init(tipsName, description, sureText, objectIcon, sureAction, specAction);
        }
    }

    public static void ShowTheTipsForGetObject(string tipsName, string description, string sureText, string[] objectIcon, [CanBeNull]UnityAction sureAction)
    {
        if (TipsForGetSomeObjectManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsForGetSomeObjectManager button = ResourceManager.CreateAndSetTheUi<TipsForGetSomeObjectManager>(canvas.transform, "TipsForGetSomeObjectManagerGameGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            button.Init(tipsName, description, sureText, objectIcon, sureAction);
        }
        else
        {
            TipsForGetSomeObjectManager.Instance.Init(tipsName, description, sureText, objectIcon, sureAction);
        }

    }

    /// <summary>
    /// 获得任意属性的提示方式
    /// </summary>
    /// <param name="type"></param>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="objectIconName"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForLevelUpGetObject(int type, string tipsName, string description, string sureText, string objectIconName, [CanBeNull] UnityAction sureAction, int newAdd)
    {
        string key = CSVDataInfo.CollectionForOthersInformation[type].CollectionKeyForSetInfo;
        int num = DataEncryption.Get(key, 0);
        // With a stored count of 0 no popup appears; the chain goes on at once.
        if (num == 0)
        {
            if (sureAction != null) sureAction();
            return;
        }

        ShowTheTipsForLevelUpGetObject(type, tipsName, description, sureText, ResourceManager.SpriteOfHero(objectIconName), sureAction, newAdd);
    }

    /// <summary>
    /// 获得任意属性的提示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForLevelUpGetObject(int type, string tipsName, string description, string sureText, Sprite objectIcon, [CanBeNull] UnityAction sureAction, int newAdd)
    {
        // Locks input before showing the popup; the chain is unlocked later by
        // SureToShowTheLevelUpOrEnergyCollection or ShowTheUpgradeHeroUi.
        CanNotPlayNow();
        if (ClectUiForGetTheUpLevelStarManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            ClectUiForGetTheUpLevelStarManager button = ResourceManager.CreateAndSetTheUi<ClectUiForGetTheUpLevelStarManager>(canvas.transform, "ClectUiForGetTheUpLevelStar_UIManagerGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            button.Init(type, tipsName, description, sureText, objectIcon, sureAction, newAdd);
        }
        else
        {
            ClectUiForGetTheUpLevelStarManager.Instance.Init(type, tipsName, description, sureText, objectIcon, sureAction, newAdd);
        }
    }

    /// <summary>
    /// 获得某个物体后提示的展示方式
    /// </summary>
    /// <param name="tipsName"></param>
    /// <param name="description"></param>
    /// <param name="sureText"></param>
    /// <param name="sureAction"></param>
    public static void ShowTheTipsForGetEnergy(string tipsName, string description, string sureText, string objectIconName, [CanBeNull] UnityAction sureAction)
    {
        if (TipsForGetEnergyUiManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TipsForGetEnergyUiManager button = ResourceManager.CreateAndSetTheUi<TipsForGetEnergyUiManager>(canvas.transform, "TipsForGetEnergyUiManagerGameGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            button.Init(tipsName, description, sureText, objectIconName, sureAction);
        }
        else
        {
            TipsForGetEnergyUiManager.Instance.Init(tipsName, description, sureText, objectIconName, sureAction);
        }
    }

    public static void PurchseTheJewel(UnityAction action = null)
    {
        // Confirm opens the jewel purchase panel with action; cancel runs action directly.
        ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(203), CSVDataInfo.Language(204), CSVDataInfo.Language(35), CSVDataInfo.Language(36), () =>
        {
            ShowTheJewelPurchase(action);
        }, () =>
        {
            if (action != null)
            {
                action();
            }
        });
    }

    /// <summary>
    /// 展示购买宝石的界面
    /// </summary>
    public static void ShowTheJewelPurchase(UnityAction action = null)
    {
        if (AdditionManager.Instance == null)
        {
            AdditionManager menu = ResourceManager.CreateAndSetTheUi<AdditionManager>(GetTheCanvas().transform, "Addition", (int)SceneLvMenberOrderType.OrderForPurche);
            menu.Init(action);
        }
        else
        {
            AdditionManager.Instance.Init(action);
        }
    }

    public static void ShowTheEnegryPurchaseUi(UnityAction action = null, UnityAction cancleAction = null)
    {
        if (EnegryPurchaseManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            EnegryPurchaseManager button = ResourceManager.CreateAndSetTheUi<EnegryPurchaseManager>(canvas.transform, "Purchse_EnegryUIManagerGameObject", 23);
            button.Init(action);
        }
        else
        {
            EnegryPurchaseManager.Instance.Init(action);
        }
    }

    public static void ShowTheReadyUi(string curLevel, UnityAction action = null)
    {
        if (UiForReadyManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            UiForReadyManager button = ResourceManager.CreateAndSetTheUi<UiForReadyManager>(canvas.transform, "GoToFightUIManagerGameObject", (int)SceneLvMenberOrderType.OrderForMessageUi);
            button.Init(curLevel, action);
        }
        else
        {
            UiForReadyManager.Instance.Init(curLevel, action);
        }
    }

    /// <summary>
    /// 游戏加载完毕可以开始允许操作镜头了
    /// </summary>
    public static void CanPlayNow()
    {
        // Restores Time.timeScale to 1, enables EasyTouch if it is off, and allows camera
        // movement.
        Time.timeScale = 1;
        if (!GetEasyTouchEnable())
        {
            SetEasyTouchEnable(true);
        }
        SetTheCameraCanOrNot(true);
    }

    /// <summary>
    /// 游戏加载完毕可以开始允许操作镜头了
    /// </summary>
    public static void CanPlayEveryAction()
    {
        // Also re-enables canvas raycasts and clears LevelManager's lock, so a LevelManager
        // instance must exist.
        SetTheCameraCanOrNot(true);
        SetTheCanvasRaycastEnable(true);
        SetEasyTouchEnable(true);
        LevelManager.Instance.CanNotPlayGameNow = false;
    }

    /// <summary>
    /// 游戏加载完毕不可以开始允许操作镜头了
    /// </summary>
	public static void CanNotPlayNow([CanBeNull]UnityAction action = null)
	{
		// Does not change Time.timeScale; the optional action runs after locking.
		SetTheCameraCanOrNot(false);

		if (GetEasyTouchEnable())
		{
			SetEasyTouchEnable(false);
		}

		if (action != null)
		{
			action();
		}
	}

    /// <summary>
    /// 初始化当前UI界面要做的事情
    /// </summary>
    /// <param name="action"></param>
    public static void InitTheCurrentUi(UnityAction action)
    {
        // Runs the registered close handlers first, then registers action. Handlers are not
        // removed here, so each runs again on later calls until CloseCurrentUi clears them.
        _closeCurrentUiEvent.Invoke();
        SetTheEventListener(_closeCurrentUiEvent, action);
    }

    /// <summary>
    /// 关闭当前UI界面要做的事情
    /// </summary>
    public static void CloseCurrentUi()
    {
        // Runs every handler once more, then removes them all.
        _closeCurrentUiEvent.Invoke();
        _closeCurrentUiEvent.RemoveAllListeners();
    }

    /// <summary>
    /// 播放关卡的特效
    /// </summary>
    public static void PlayTheParticl(this Transform parenTransform, string effectName)
    {
        // On a Camera parent the near clip is forced to −10 when it is not already negative.
        Camera camera = parenTransform.GetComponent<Camera>();
        if (camera != null)
        {
            if (camera.nearClipPlane >= 0)
            {
                camera.nearClipPlane = -10;
            }
        }
        Transform trans = ResourceManager.GetTheParticleSystem(parenTransform, effectName);
        // The self-destroy component is added once to the effect ResourceManager returns.
        if (trans.GetComponent<DestoryParticleSystemByMySelf>() == null)
        {
            trans.gameObject.AddComponent<DestoryParticleSystemByMySelf>();
        }

        ParticleSystem particle = trans.GetComponentInChildren<ParticleSystem>();
        if (null != particle)
        {
            Renderer ren = particle.GetComponent<Renderer>();
            // Keeps the effect behind the canvas: canvas 10 and renderer 15 → 8; renderer 5 stays
            // 5.
            if (ren.sortingOrder >= GetTheCanvas().sortingOrder)
            {
                ren.sortingOrder = GetTheCanvas().sortingOrder - 2;
            }
            particle.Play(true);
        }

    }

    /// <summary>
    /// 播放关卡的特效
    /// </summary>
    public static IEnumerator PlayTheAnimationAndParticl(Transform parenTransform, string effectName, UnityAction action = null)
    {
        Camera camera = parenTransform.GetComponent<Camera>();
        if (camera != null)
        {
            if (camera.nearClipPlane >= 0)
            {
                camera.nearClipPlane = -10;
            }
        }

        // A fresh instance is created, reset to the parent's origin at unit scale and moved to the
        // top sibling.
        Transform trans = MonoBehaviour.Instantiate(ResourceManager.Instance.LoadEffect(effectName));
        trans.SetParent(parenTransform);
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.SetAsLastSibling();
        if (trans.GetComponent<DestoryParticleSystemByMySelf>() == null)
        {
            trans.gameObject.AddComponent<DestoryParticleSystemByMySelf>();
        }

        trans.gameObject.SetActive(true);

        ParticleSystem particle = trans.GetComponentInChildren<ParticleSystem>();
        if (null != particle)
        {
            Renderer ren = particle.GetComponent<Renderer>();
            if (ren.sortingOrder >= GetTheCanvas().sortingOrder)
            {
                ren.sortingOrder = GetTheCanvas().sortingOrder - 2;
            }
            particle.Play(true);
        }

        // With an animator, its first state is played and the coroutine waits its length plus 0.2
        // s; without one, action runs right away.
        Animator animator = trans.gameObject.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.enabled = true;
            animator.Play(0);
            float time = animator.GetCurrentAnimatorStateInfo(0).length;
            yield return new WaitForSeconds(time + 0.2f);
        }
        if (action != null)
        {
            action();
        }

    }

    /// <summary>
    /// 在别的特效之上展示
    /// </summary>
    /// <param name="effectName"></param>
    /// <param name="order"></param>
    /// <returns></returns>
    public static IEnumerator PlayTheParticl(Transform parenTransform, string effectName, int order)
    {
		// Waits for the end of the frame, then sets the order to canvas plus order
		// unconditionally, so a positive order draws above the canvas.
		yield return new WaitForEndOfFrame();

        Camera camera = parenTransform.GetComponent<Camera>();
        if (camera != null)
        {
            if (camera.nearClipPlane >= 0)
            {
                camera.nearClipPlane = -10;
            }
        }
        Transform trans = ResourceManager.GetTheParticleSystem(parenTransform, effectName);
        if (trans.GetComponent<DestoryParticleSystemByMySelf>() == null)
        {
            trans.gameObject.AddComponent<DestoryParticleSystemByMySelf>();
        }

        ParticleSystem particle = trans.GetComponentInChildren<ParticleSystem>();
        if (null != particle)
        {
            Renderer ren = particle.GetComponent<Renderer>();
            ren.sortingOrder = GetTheCanvas().sortingOrder + order;
            particle.Play(true);
        }
    }

    /// <summary>
    /// 创建一个特效
    /// </summary>
    /// <param name="parenTransform"></param>
    /// <param name="effectName"></param>
    /// <param name="order"></param>
    public static Transform CreatAParticle(Transform parenTransform, string effectName, int order)
    {
        Transform trans = ResourceManager.GetTheParticleSystem(parenTransform, effectName);

        // The first renderer in the effect's hierarchy gets canvas plus order.
        Renderer ren = trans.GetComponentInChildren<Renderer>();
        ren.sortingOrder = GetTheCanvas().sortingOrder + order;
        return trans;
    }

    /// <summary>
    /// 展示关卡
    /// </summary>
    /// <param name="transList"></param>
    /// <returns></returns>
    public static IEnumerator OpenLevelAni(List<Transform> transList)
    {
        // Shows each button 0.1 s apart, playing the open effect after each wait, then
        // re-initialises the role icon.
        SoundControl.Instance.PlaySound(SoundControl.SM01_040_SE, SoundControl.BaseSoundVolumeNum);
        int count = transList.Count;
        for (int i = 0; i < count; i++)
        {
            transList[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            CommonTools.PlayTheParticl(transList[i], CommonTools.EffectLevelButtonForOpenName);
        }
        yield return new WaitForEndOfFrame();

        if (RoleIconInMapManager.Instance != null)
        {
            RoleIconInMapManager.Instance.Init();
        }
    }

    /// <summary>
    /// 直接创建物体显示了
    /// </summary>
    public static void ShowTheSceneForFight()
    {
        if (MainControl.Instance == null)
        {
            // Creates the fight scene controller under a new root object when none exists.
            MainControl mainControl = ResourceManager.CreateAndSetTheUi<MainControl>(new GameObject("Scene2ForGame").transform, "LeveSceneMainControlGameobject");
            mainControl.gameObject.SetActive(true);
        }
        else
        {
            MainControl.Instance.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// 新手指引
    /// </summary>
    /// <param name="data"></param>
    public static void ShowTheGuideUI(object data, UnityAction action = null, UnityAction next = null)
    {
        if (GuideUiManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            GuideUiManager uiManager = ResourceManager.CreateAndSetTheUi<GuideUiManager>(canvas.transform, "GuideUiManager");
            uiManager.Init(data, action, next);
        }
        else
        {
            GuideUiManager.Instance.Init(data, action, next);
        }
    }

    /// <summary>
    /// 直接创建物体显示了
    /// </summary>
    public static void ShowTheSceneForLevelMap()
    {
        if (LevelManager.Instance == null)
        {
            LevelManager levelManager = ResourceManager.CreateAndSetTheUi<LevelManager>(new GameObject("Scene1ForLevelMap").transform, "MapSceneForLevelManagerGmaeobject");
            levelManager.gameObject.SetActive(true);
        }
        else
        {
            LevelManager.Instance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 控制格子排列的方式
    /// </summary>
    /// <param name="grid"></param>
    /// <param name="myImage"></param>
    public static void SetTheGridCellSize(GridLayoutGroup grid, Sprite myImage)
    {
        if (grid == null)
        {
            return;
        }
        Vector2 size = grid.cellSize;
        if (myImage == null)
        {
            return;
        }
        // Keeps the cell height and derives the width from the sprite's aspect: height 100 with a
        // 200×50 sprite → 400×100.
        Rect rect = myImage.rect;
        grid.cellSize = new Vector2(size.y * (rect.width / rect.height), size.y);
    }

    /// <summary>
    /// 地图页面的镜头是不是能动也展示
    /// </summary>
    /// <returns></returns>
    public static bool CanMoveTheCameraForMapScene()
    {
        return GetEasyTouchEnable();
    }

    /// <summary>
    /// 设置相机移动
    /// </summary>
    /// <param name="enable"> </param>
    public static void SetTheCameraCanOrNot(bool enable)
    {
        // Read back through CanMoveTheEasyTouch; CanPlayNow and CanNotPlayNow set it.
        _canMoveCamera = enable;
    }

    private static bool _canMoveCamera = true;

    public static bool CanMoveTheEasyTouch
    {
        get
        {
            return _canMoveCamera;
        }
    }

    public static bool GetEasyTouchEnable()
    {
        // False when no EasyTouch instance exists.
        return EasyTouch.instance != null && EasyTouch.GetEnabled();
    }

    public static void SetEasyTouchEnable(bool enable)
    {
        if (EasyTouch.instance != null)
        {
            EasyTouch.SetEnabled(enable);
        }
    }

    /// <summary>
    /// 是不是正在等待
    /// </summary>
    public static bool IsInLeader
    {
        get
        {
            // Leader mode is detected from Datas, talk mode from Data.
            return GuideUiManager.Instance != null && GuideUiManager.Instance.Datas != null;
        }
    }

    /// <summary>
    /// 是不是正在对话
    /// </summary>
    public static bool IsInTalk
    {
        get
        {
            return GuideUiManager.Instance != null && GuideUiManager.Instance.Data != null;
        }
    }

    /// <summary>
    /// 指引文本展示方式
    /// </summary>
    public static void CloseTheGuideUi()
    {
        if (IsInLeader)
        {
            GuideUiManager.Instance.CloseUI();
        }
    }

    /// <summary>
    /// 显示物体
    /// </summary>
    /// <param name="posVector3"></param>
    public static void ShowTheFingerForLeader(Vector3 posVector3, int animationType = 0)
    {
        if (FingerForLeaderManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            FingerForLeaderManager button = ResourceManager.CreateAndSetTheUi<FingerForLeaderManager>(canvas.transform, "FingerForLeaderImageGameobject");
            button.Init(posVector3, animationType);
        }
        else
        {
            FingerForLeaderManager.Instance.Init(posVector3, animationType);
        }
    }

    /// <summary>
    /// 关闭提示手指
    /// </summary>
    public static void CloseTheFingerFOrLeader()
    {
        if (FingerForLeaderManager.Instance != null)
        {
            FingerForLeaderManager.Instance.SetState(false);
        }
    }

    /// <summary>
    /// 根据参数获取当前点到原点的点
    /// </summary>
    /// <param name="r"></param>
    /// <param name="rotate"></param>
    /// <returns></returns>
    public static Vector3 GetTheCirclePos(Vector3 poVector3, float r, float rotate)
    {
        // rotate is a fraction of a full turn, since rotate·360/180·π = rotate·2π. With r 10,
        // rotate 0 → (0,10,0) and rotate 0.25 → (10,0,0).
        float x1 = r * Mathf.Sin(rotate * 360 / 180 * Mathf.PI);
        float y1 = r * Mathf.Cos(rotate * 360 / 180 * Mathf.PI);
        return new Vector3(x1, y1, 0);
    }

    /// <summary>
    /// 加载中
    /// </summary>
    public static void ShowTheLoadingAnimationOnly(bool isActive = true)
    {
        if (LoadingAnimation.Instance == null)
        {
            LoadingAnimation button = ResourceManager.CreateAndSetTheUi<LoadingAnimation>(GetTheCanvas().transform, "LoadingAnimationImages");
            button.ShowTheLoadingAnimation(isActive);
        }
        else
        {
            LoadingAnimation.Instance.ShowTheLoadingAnimation(isActive);
        }
    }

    /// <summary>
    /// 通用方法，实现地图返回按钮的功能
    /// </summary>
    public static void BackTheMap()
    {
        // Resets the time scale, then loads the activity map for activity levels and the normal
        // map otherwise.
        Time.timeScale = 1;

        if (ActiveLevelTools.IsTheLevelActive(GameManager.Instance.CurLevelStr))
        {
            LoadingManager.LoadLevel(SceneManager.ActivityLevel, false);
        }
        else
        {
            LoadingManager.LoadLevel(SceneManager.SceneMap, false);
        }
    }

    /// <summary>
    /// 获取是否永生的信息
    /// </summary>
    /// <param name="state"></param>
    public static void ChangeEnegryForEver(bool state)
    {
        // The flag is forced on for certain accounts; map and activity UI are updated when
        // present.
        IsLifeForEver = NotCutEnegryForSpeciNeed(state);

        if (MapUiManager.Instance != null)
        {
            MapUiManager.Instance.SetTheForeverLife(IsLifeForEver);
        }

        if (UiForActivityLevelManage.Instance != null)
        {
            UiForActivityLevelManage.Instance.SetTheForeverLife(IsLifeForEver);
        }
    }

    private static bool NotCutEnegryForSpeciNeed(bool state)
    {
        //账号对应的体力是否无限
        var account = PlayerDataUtil.GetUserAccount();
        // A fixed set of account numbers always gets unlimited energy, whatever state holds.
        switch (account)
        {
            case 1015110315L:
            case 1015110316L:
            case 1015110324L:
            case 1015110325L:
                return true;
        }

        return state;
    }

    /// <summary>
    /// 体力扣除方法
    /// </summary>
    public static void CutEnergy()
    {
        if (IsLifeForEver)
        {
            return;
        }
        // Unlimited energy skips the cut; otherwise −1 goes through AddTheCollectionInNum, which
        // refuses it at 0.
        AddTheCollectionInNum(CommonTools.EnegryInformationKey, CommonTools.CutEnegryWhenLose);
    }


    #region 统计信息
    /// <summary>
    /// 毁灭月球的数量
    /// </summary>
    public static int DestoryMoonCount
    {
        get
        {
            return DataEncryption.Get("DestoryMoon", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭月球的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryMoonCount(int count)
    {
        // Each Add…Count method reads, adds and writes back: 7 plus 3 stores 10, and a negative
        // count subtracts.
        int saved = DataEncryption.Get("DestoryMoon", 0);
        DataEncryption.Set("DestoryMoon", saved + count);
    }

    /// <summary>
    /// 毁灭火星的数量
    /// </summary>
    public static int DestoryMarsCount
    {
        get
        {
            return DataEncryption.Get("DestoryMars", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭火星的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryMarsCount(int count)
    {
        int saved = DataEncryption.Get("DestoryMars", 0);
        DataEncryption.Set("DestoryMars", saved + count);
    }

    /// <summary>
    /// 毁灭水星的数量
    /// </summary>
    public static int DestoryWaterCount
    {
        get
        {
            return DataEncryption.Get("DestoryWater", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭水星的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryWaterCount(int count)
    {
        int saved = DataEncryption.Get("DestoryWater", 0);
        DataEncryption.Set("DestoryWater", saved + count);
    }

    /// <summary>
    /// 毁灭木星的数量
    /// </summary>
    public static int DestoryJupiterCount
    {
        get
        {
            return DataEncryption.Get("DestoryJupiter", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭木星的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryJupiterCount(int count)
    {
        int saved = DataEncryption.Get("DestoryJupiter", 0);
        DataEncryption.Set("DestoryJupiter", saved + count);
    }

    /// <summary>
    /// 毁灭金星的数量
    /// </summary>
    public static int DestoryvenusCount
    {
        get
        {
            return DataEncryption.Get("Destoryvenus", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭金星的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryvenusCount(int count)
    {
        int saved = DataEncryption.Get("Destoryvenus", 0);
        DataEncryption.Set("Destoryvenus", saved + count);
    }

    /// <summary>
    /// 毁灭爱心的数量
    /// </summary>
    public static int DestoryheartCount
    {
        get
        {
            return DataEncryption.Get("Destoryheart", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭爱心的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryheartCount(int count)
    {
        int saved = DataEncryption.Get("Destoryheart", 0);
        DataEncryption.Set("Destoryheart", saved + count);
    }

    /// <summary>
    /// 毁灭版子的数量
    /// </summary>
    public static int DestoryboardCount
    {
        get
        {
            return DataEncryption.Get("Destoryboard", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭版子的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryboardCount(int count)
    {
        int saved = DataEncryption.Get("Destoryboard", 0);
        DataEncryption.Set("Destoryboard", saved + count);
    }

    /// <summary>
    /// 毁灭饰品的数量
    /// </summary>
    public static int DestoryOrnamentCount
    {
        get
        {
            return DataEncryption.Get("DestoryOrnament", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭饰品的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryOrnamentCount(int count)
    {
        int saved = DataEncryption.Get("DestoryOrnament", 0);
        DataEncryption.Set("DestoryOrnament", saved + count);
    }

    /// <summary>
    /// 毁灭敌人的数量
    /// </summary>
    public static int DestoryEnemyCount
    {
        get
        {
            return DataEncryption.Get("DestoryEnemy", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭敌人的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryEnemyCount(int count)
    {
        int saved = DataEncryption.Get("DestoryEnemy", 0);
        DataEncryption.Set("DestoryEnemy", saved + count);
    }

    /// <summary>
    /// 毁灭水晶的数量
    /// </summary>
    public static int DestoryCrystalCount
    {
        get
        {
            return DataEncryption.Get("DestoryCrystal", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭水晶的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryCrystalCount(int count)
    {
        int saved = DataEncryption.Get("DestoryCrystal", 0);
        DataEncryption.Set("DestoryCrystal", saved + count);
    }

    /// <summary>
    /// 毁灭怪物的数量
    /// </summary>
    public static int DestoryMonsterCount
    {
        get
        {
            return DataEncryption.Get("DestoryMonster", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭怪物的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryMonsterCount(int count)
    {
        int saved = DataEncryption.Get("DestoryMonster", 0);
        DataEncryption.Set("DestoryMonster", saved + count);
    }

    /// <summary>
    /// 毁灭剧毒怪物的数量
    /// </summary>
    public static int DestoryPoisonousMonsterCount
    {
        get
        {
            return DataEncryption.Get("DestoryPoisonousMonster", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭剧毒怪物的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryPoisonousMonsterCount(int count)
    {
        int saved = DataEncryption.Get("DestoryPoisonousMonster", 0);
        DataEncryption.Set("DestoryPoisonousMonster", saved + count);
    }

    /// <summary>
    /// 毁灭镜子的数量
    /// </summary>
    public static int DestoryMirrorCount
    {
        get
        {
            return DataEncryption.Get("DestoryMirror", 0);
        }
    }

    /// <summary>
    /// 增加目前毁灭镜子的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddDestoryMirrorCount(int count)
    {
        int saved = DataEncryption.Get("DestoryMirror", 0);
        DataEncryption.Set("DestoryMirror", saved + count);
    }

    /// <summary>
    /// 查看糯米的数量
    /// </summary>
    public static int LookLuNaCount
    {
        get
        {
            return DataEncryption.Get("DestoryLuNa", 0);
        }
    }

    /// <summary>
    /// 增加目前查看糯米的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddLookLuNaCount(int count)
    {
        int saved = DataEncryption.Get("DestoryLuNa", 0);
        DataEncryption.Set("DestoryLuNa", saved + count);
    }

    /// <summary>
    /// 使用技能的数量
    /// </summary>
    public static int UseSkillsCount
    {
        get
        {
            return DataEncryption.Get("DestorySkills", 0);
        }
    }

    /// <summary>
    /// 增加目前使用技能的数量
    /// </summary>
    /// <param name="count"></param>
    public static void AddUseSkillsCount(int count)
    {
        int saved = DataEncryption.Get("DestorySkills", 0);
        DataEncryption.Set("DestorySkills", saved + count);
    }
    #endregion

    /// <summary>
    /// 获取对应技能
    /// 除了point
    /// </summary>
    /// <param name="name"></param>
    /// <param name="PreFabName"></param>
    /// <param name="Time"></param>
    /// <param name="soundname"></param>
    public static void GetPreFab(string name, int lvl, out string PreFabName, out float Time, out string soundname)
    {
        // Time is assigned first because it is an out value; the default case leaves it 0.
        Time = default(float);
        switch (name)
        {
            //-------------------------------------------------------月野兔
            //水晶熔炉
            case "01_SailorMoon":
                // At RoleMaxLevel the second entry of each table is used, otherwise the first.
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_1[1];
                    Time = RoleAttackTime.r_1[1];
                    soundname = RoleEffect.SkillNamesr_1[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_1[0];
                    Time = RoleAttackTime.r_1[0];
                    soundname = RoleEffect.SkillNamesr_1[0];
                }
                break;

            //-------------------------------------------------------水野亚美
            //冰霜小径
            case "02_SailorMercury":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_2[1];
                    Time = RoleAttackTime.r_2[1];
                    soundname = RoleEffect.SkillNamesr_2[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_2[0];
                    Time = RoleAttackTime.r_2[0];
                    soundname = RoleEffect.SkillNamesr_2[0];
                }
                break;
            //-------------------------------------------------------火野蕾
            //光冕领域
            case "03_SailorMars":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_3[1];
                    Time = RoleAttackTime.r_3[1];
                    soundname = RoleEffect.SkillNamesr_3[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_3[0];
                    Time = RoleAttackTime.r_3[0];
                    soundname = RoleEffect.SkillNamesr_3[0];
                }
                break;
            //-------------------------------------------------------木野丽
            //大地打击
            case "04_SailorJupiter":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_4[1];
                    Time = RoleAttackTime.r_4[1];
                    soundname = RoleEffect.SkillNamesr_4[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_4[0];
                    Time = RoleAttackTime.r_4[0];
                    soundname = RoleEffect.SkillNamesr_4[0];
                }
                break;
            //-------------------------------------------------------金星
            //温柔易怒
            case "05_SailorVenus":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_5[1];
                    Time = RoleAttackTime.r_5[1];
                    soundname = RoleEffect.SkillNamesr_5[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_5[0];
                    Time = RoleAttackTime.r_5[0];
                    soundname = RoleEffect.SkillNamesr_5[0];
                }
                break;
            //-------------------------------------------------------月野兔2
            //滚烫之月
            case "07_SailorMoon2":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_6[1];
                    Time = RoleAttackTime.r_6[1];
                    soundname = RoleEffect.SkillNamesr_6[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_6[0];
                    Time = RoleAttackTime.r_6[0];
                    soundname = RoleEffect.SkillNamesr_6[0];
                }
                break;
            //-------------------------------------------------------水野亚美2
            //寒冷飘浮
            case "24_SailorMercury2":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_7[1];
                    Time = RoleAttackTime.r_7[1];
                    soundname = RoleEffect.SkillNamesr_7[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_7[0];
                    Time = RoleAttackTime.r_7[0];
                    soundname = RoleEffect.SkillNamesr_7[0];
                }
                break;
            //-------------------------------------------------------火野蕾2
            //嫉妒烈焰
            case "08_SailorMars2":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_8[1];
                    Time = RoleAttackTime.r_8[1];
                    soundname = RoleEffect.SkillNamesr_8[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_8[0];
                    Time = RoleAttackTime.r_8[0];
                    soundname = RoleEffect.SkillNamesr_8[0];
                }
                break;
            //-------------------------------------------------------木野丽2
            //挑剔之怒
            case "09_SailorJupiter2":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_9[1];
                    Time = RoleAttackTime.r_9[1];
                    soundname = RoleEffect.SkillNamesr_9[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_9[0];
                    Time = RoleAttackTime.r_9[0];
                    soundname = RoleEffect.SkillNamesr_9[0];
                }
                break;
            //-------------------------------------------------------金星2
            //毒祸重生
            case "10_SailorVenus2":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_10[1];
                    Time = RoleAttackTime.r_10[1];
                    soundname = RoleEffect.SkillNamesr_10[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_10[0];
                    Time = RoleAttackTime.r_10[0];
                    soundname = RoleEffect.SkillNamesr_10[0];
                }
                break;
            //-------------------------------------------------------苏西
            //苏醒的力量
            case "17_PrincessSerenity":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_11[1];
                    Time = RoleAttackTime.r_11[1];
                    soundname = RoleEffect.SkillNamesr_11[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_11[0];
                    Time = RoleAttackTime.r_11[0];
                    soundname = RoleEffect.SkillNamesr_11[0];
                }
                break;
            //-------------------------------------------------------水野亚美3
            //伉俪分离
            case "25_SailorMercury3":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_12[1];
                    Time = RoleAttackTime.r_12[1];
                    soundname = RoleEffect.SkillNamesr_12[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_12[0];
                    Time = RoleAttackTime.r_12[0];
                    soundname = RoleEffect.SkillNamesr_12[0];
                }
                break;
            //-------------------------------------------------------假面
            //神秘鲜花
            case "12_Tuxedo":
                if (lvl == RoleMaxLevel)
                {
                    PreFabName = RoleEffect.r_13[0];
                    Time = RoleAttackTime.r_13[1];
                    soundname = RoleEffect.SkillNamesr_13[1];
                }
                else
                {
                    PreFabName = RoleEffect.r_13[0];
                    Time = RoleAttackTime.r_13[0];
                    soundname = RoleEffect.SkillNamesr_13[0];
                }
                break;
            default:
                // Unknown names get empty prefab and sound names and log the active role's name.
                PreFabName = string.Empty;
                soundname = string.Empty;
                PlayerDataUtil.LogError(GameManager.Instance.roleInfo.roleName + "====没有对应技能特效~");
                break;
        }
    }

    /// <summary>
    /// 分支关卡数
    /// </summary>
    public static int BranchOverCount
    {
        get
        {

            // Counts stored ids containing '_' that have stars above 0.
            List<string> levelkeys = DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber);

            var levelStrInf = levelkeys.Where(inf => inf.Contains(CharForBranchLevel) &&
                GetTheInfoOfLevel(inf, (int)LevelType.Stars) > 0).ToList();

            return levelStrInf.Count();
        }
    }


    /// <summary>
    /// 获取当前通关的次数
    /// </summary>
    public static int AllLevelStarsOrscoreOfAllHadGet(int type = 0)
    {
        // Sums field index type over non-activity levels: type 0 with records "3@…" and "2@…"
        // gives 5.
        List<string> levelkeys = DataEncryption.GetDatasFromList<string>(KeyOfLevelNumber);
        return levelkeys.Where(level => !level.Contains("ac")).Sum(levelKey => GetTheInfoOfLevel(levelKey, type));
    }

    /// <summary>
    /// 更具奖励的数量决定图片的召唤
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public static Sprite GetSpriteofNo(int no)
    {
        // e.g. 7 → "continue_num7".
        return ResourceManager.SpriteOfHero("continue_num" + no);
    }

    /// <summary>
    /// 打卡的界面
    /// </summary>
    /// <param name="data"></param>
    public static void ShowTheClockInOnUi(NetCheckInInfo data)
    {
        if (ClockinUIManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            ClockinUIManager menuManager = ResourceManager.CreateAndSetTheUi<ClockinUIManager>(canvas.transform, "ClockinManager", 30);
            menuManager.Init(data);
        }
        else
        {
            ClockinUIManager.Instance.Init(data);
        }
    }

    public static void ShowTheLoginUI(UnityAction act)
    {
        if (LoginUIManager.instance == null)
        {
            Canvas canvas = GetTheCanvas();
            LoginUIManager menuManager = ResourceManager.CreateAndSetTheUi<LoginUIManager>(canvas.transform, "MsdkLogin");
            menuManager.ShowUI(act);
        }
        else
        {
            LoginUIManager.instance.ShowUI(act);
        }
    }

    /// <summary>
    /// 读取语音的id来提取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static GuidAllTalkInfo GetAllGuideTakjInfos(int id)
    {
        // Reloads the CSV on each call; null when no row has the id.
        List<GuidAllTalkInfo> list = CSVReader.LoadCSV<GuidAllTalkInfo>("mapInfo/GuideMsg");
        return list.Find(d => d.Id == id);
    }

    /// <summary>
    /// 读取语音的id来提取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static LeadTalkAllMsgInfo GetAllLeadTakjInfos(int id)
    {
        List<LeadTalkAllMsgInfo> list = CSVReader.LoadCSV<LeadTalkAllMsgInfo>("mapInfo/LeadCtrlMsg");
        return list.Find(d => d.Id == id);
    }

    /// <summary>
    /// 放手指
    /// </summary>
    public static void ShowOnePrepareBtn()
    {
        // Shows the guide for lead row 1.
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(1));
    }

    /// <summary>
    /// 放手指
    /// </summary>
    public static void ShowOneOverBtn(UnityAction close = null, UnityAction next = null)
    {
        // Shows the guide for lead row 2 with close and next callbacks.
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(2), close, next);
    }

    /// <summary>
    /// 放手指
    /// </summary>
    public static void ShowTwoOverBtn(UnityAction close = null, UnityAction next = null)
    {
    }

    /// <summary>
    /// 检查指引是否完成
    /// </summary>
    public static int GetLevelLead(int level)
    {
        // Per-level guide state under "Guidelevel" + level, 0 when never set.
        return DataEncryption.Get("Guidelevel" + level, 0);
    }

    public static void SetLevelLead(int level, int value)
    {
        DataEncryption.Set("Guidelevel" + level, value);
    }

    /// <summary>
    /// 关卡是否指引
    /// </summary>
    public static int JumpOf
    {
        get
        {
            return DataEncryption.Get("Jumpoflevel", 0);
        }
        set
        {
            DataEncryption.Set("Jumpoflevel", value);
        }
    }

    public static int AllLevelStarCount
    {
        get
        {
            return DataEncryption.Get(CommonTools.KeyForAllLevelCount, 0);
        }
        set
        {
            DataEncryption.Set(CommonTools.KeyForAllLevelCount, value);
        }
    }

    public static int BranchLevelCount
    {
        get
        {
            return DataEncryption.Get(CommonTools.KeyForBranchLevelCount, 0);
        }

        set
        {
            DataEncryption.Set(CommonTools.KeyForBranchLevelCount, value);
        }
    }

    /// <summary>
    /// 播放人物语音
    /// </summary>
    /// <param name="audioName"></param>
    public static void HumanSound(string audioName)
    {
        // Plays at a fixed volume of 2.
        SoundControl.Instance.PlaySound(audioName, 2f);
    }

    /// <summary>
    /// 播放人物语音
    /// </summary>
    /// <param name="audioName"></param>
    public static void HumanSoundDes(string audioName)
    {
        SoundControl.Instance.PlaySpecSound(audioName, SoundControl.BaseSoundVolumeNum);
    }

    /// <summary>
    /// 是不是首次进入
    /// </summary>
    public static int FirstCome
    {
        get
        {
            return DataEncryption.Get("MissionFirstCome", 0);
        }
        set
        {
            DataEncryption.Set("MissionFirstCome", value);
        }
    }

    /// <summary>
    /// 时限商店入口展示明细
    /// </summary>
    /// <param name="data"></param>
    public static void ShowTheTimeShopUi(NetActiveInfo data, UnityAction action = null)
    {
        if (TimeShopManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            TimeShopManager menuManager = ResourceManager.CreateAndSetTheUi<TimeShopManager>(canvas.transform, "TimeShopManager");
            menuManager.Init(data, action);
        }
        else
        {
            TimeShopManager.Instance.Init(data, action);
        }
    }

    //显示时限商店获取的京东券数量
    public static GameObject CheckText(GameObject prefab, int No)
    {
        // Changes the passed object itself and moves it to the origin. Two digits: child "0" shows
        // the ones digit and child "1" the tens, so 27 → 7 and 2. One digit: only child "0" is
        // shown.
        GameObject obj = prefab;
        obj.transform.position = Vector3.zero;
        //获取预制体下的2张用来显示数字的图片
        SpriteRenderer img2 = obj.transform.FindChild("GameObject/0").GetComponent<SpriteRenderer>();
        SpriteRenderer img3 = obj.transform.FindChild("GameObject/1").GetComponent<SpriteRenderer>();
        string T = No.ToString();
        //判断数字是几位数，如果是两位数则两张图片都显示，否则只显示1张
        if (T.Length > 1)
        {
            img2.gameObject.SetActive(true);
            img3.gameObject.SetActive(true);
            img2.sprite = GetSpriteofNo(int.Parse(T[1].ToString()));
            img3.sprite = GetSpriteofNo(int.Parse(T[0].ToString()));
        }
        else
        {
            img2.gameObject.SetActive(true);
            img3.gameObject.SetActive(false);
            img2.sprite = GetSpriteofNo(int.Parse(T[0].ToString()));
        }
        return obj;
    }

    /// <summary>
    /// 显示礼包UI
    /// </summary>
    /// <param name="action"></param>
    public static void ShowTheNewGiftUi(UnityAction action = null)
    {
        // A stored IsFirstCome of 1 skips the panel and runs action.
        if (NewGiftManager.IsFirstCome == 1)
        {
            if (action != null)
            {
                action();
            }

            return;
        }
        if (NewGiftManager.Instance == null)
        {
            Canvas canvas = GetTheCanvas();
            NewGiftManager menuManager = ResourceManager.CreateAndSetTheUi<NewGiftManager>(canvas.transform, "NewGift");
            menuManager.Init(action);
        }
        else
        {
            NewGiftManager.Instance.Init(action);
        }

    }

    private static Font bFont;

    /// <summary>
    /// 主要字体
    /// </summary>
    public static Font BaseFont
    {
        get
        {
            // Loaded once on first use and cached in bFont.
            if (bFont == null)
            {
                bFont = ResourceManager.FontOfGame(CommonTools.ChineseFontName);
            }
            return bFont;
        }
    }

    public static void FixBrokenWord()
    {
    }
}
