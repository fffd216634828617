/*
 * Drives the map scene's UI. Awake completes the bottom-button list, and Start hides the loading
 * cover. Init then writes the top counters and wires every button, and InitTheMap builds the map
 * in a fixed order. That order is level buttons, key locks, first-stage locks and boxes; a wait of
 * at most 3 s for the role icon; opening first-stage locks; showing box rewards one at a time; and
 * finally the story or the tutorial, which ends the input block set at the start. Every button
 * handler first checks CanUseTheButton, and several block input and pass CommonTools.CanPlayNow to
 * the window they open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 地图场景("1")的界面管理器：顶部的体力/宝石/奖杯，底部的功能按钮，
/// 以及进入地图时关卡按钮、蝴蝶锁、礼盒和角色头像的初始化。
/// </summary>
public class MapUiManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance in Awake and cleared in OnDestroy only by that same instance.
    /// </summary>
    public static MapUiManager Instance;

    #region 底部按钮的序号
    /// <summary>
    /// These indices address both _listOfButtonOnBottom and BottomButtonNames; for example
    /// ButtonClockIn (6) is the seventh name, "ClockInButton".
    /// </summary>
    public const int ButtonSetting = 0;     //设置
    public const int ButtonHero = 1;        //英雄升级
    public const int ButtonShop = 2;        //商店
    public const int ButtonCollection = 3;  //收集
    public const int ButtonMission = 4;     //任务
    public const int ButtonActivity = 5;    //活动关卡
    public const int ButtonClockIn = 6;     //签到
    public const int ButtonFriend = 7;      //好友
    public const int ButtonGift = 8;        //限时礼包

    /// <summary>
    /// 底部按钮的物体名字，顺序与上面的序号一致
    /// </summary>
    private static readonly string[] BottomButtonNames =
    {
        "SettingButton", "HeroButton", "ShopButton", "CollectionButton", "MissionButton",
        "ActivityButton", "ClockInButton", "FriendButton", "GiftButton"
    };
    #endregion

    #region 顶部信息
    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Button _enegryButton;
    [SerializeField] private Button _jewelButton;
    [SerializeField] private Button _cupButton;
    [SerializeField] private Text _enegryText;
    [SerializeField] private Text _enegryTimeText;
    [SerializeField] private Text _jewelText;
    [SerializeField] private Text _cupText;
    #endregion

    #region 底部按钮
    [SerializeField] private GameObject _bottomGameObject;
    /// <summary>
    /// 底部按钮，ClockinUIManager 通过 [6] 找到签到按钮
    /// </summary>
    [SerializeField] public List<Button> _listOfButtonOnBottom = new List<Button>();
    /// <summary>
    /// 英雄可以升级的提示
    /// </summary>
    [SerializeField] private GameObject _levelUpTipsGameObject;
    #endregion

    /// <summary>
    /// Guards InitTheMap: the flag is set before the first yield, so a second start returns at
    /// once.
    /// </summary>
    private bool _isMapInit;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Runs in Awake so the list holds all nine buttons before Start calls Init, which indexes
        // every slot up to ButtonGift (8).
        InitTheBottomButtons();
    }

    [UsedImplicitly]
    private void Start()
    {
        //场景加载完成，关闭加载遮罩
        StartCoroutine(LoadingObjsManager.Instance.DinishTheLoadinForGame());
        Init();
        StartCoroutine(InitTheMap());
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (EnergyInfo.instance != null)
        {
            // Pairs with SetTheListener; without removal the energy events would keep calling into
            // this destroyed manager.
            EnergyInfo.instance.timerEvnet.RemoveListener(SetTheEnegryNum);
            EnergyInfo.instance.onFullEnergy.RemoveListener(SetTheEnegryNum);
        }
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 底部按钮列表没有在面板里设置时，按名字在 _bottomGameObject 下找到或建立
    /// </summary>
    private void InitTheBottomButtons()
    {
        // Nulls are dropped first; entries already set keep their slots and only the missing tail
        // is filled by name, e.g. with six buttons set, i runs 6 to 8 for ClockIn, Friend and
        // Gift.
        _listOfButtonOnBottom.RemoveAll(b => b == null);
        for (int i = _listOfButtonOnBottom.Count; i < BottomButtonNames.Length; i++)
        {
            Transform child = _bottomGameObject.transform.Find(BottomButtonNames[i]);
            if (child == null)
            {
                // A button not found by name is created empty under the bar, 80 units apart from x
                // = -320, so index 8 lands at x = 320, y = -560.
                child = new GameObject(BottomButtonNames[i]).transform;
                child.SetParent(_bottomGameObject.transform);
                child.localScale = Vector3.one;
                child.localPosition = new Vector3(-320 + 80 * i, -560, 0);
            }
            // Reuses a Button already on the child, otherwise adds one.
            Button button = child.GetComponent<Button>() ?? child.gameObject.AddComponent<Button>();
            _listOfButtonOnBottom.Add(button);
        }
    }

    #region 界面初始化
    public void Init()
    {
        _myGameObject.SetActive(true);
        // Forever energy is switched on exactly when NewGiftManager.Openclock is 1.
        CommonTools.ChangeEnegryForEver(NewGiftManager.Openclock == 1);

        SetTheJewelNum();
        ShowTheCupPurchse();
        // The overload without arguments writes the count and the full state; the string overload
        // writes only the timer text.
        SetTheEnegryNum();
        ShowTheButtonOfLevelUp();

        CommonTools.SetTheButtonListener(_enegryButton, ShowTheEnegryPurchse);
        CommonTools.SetTheButtonListener(_jewelButton, ShowTheJewelPurchse);
        CommonTools.SetTheButtonListener(_cupButton, ShowTheMission);

        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonSetting], ShowTheSetting);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonHero], ShowTheHeroes);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonShop], ShowTheShopPurchse);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonCollection], ShowTheCollection);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonMission], ShowTheMission);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonActivity], ShowTheActivityLevel);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonClockIn], ShowTheClockIn);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonFriend], ShowTheFriend);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[ButtonGift], ShowTheTimeShop);

        //商店在第8关的指引之后开放
        SetTheShopButtonState(CommonTools.GetTheInfoOfLevel("8", 0) > 0);

        // Called by name 0.1 s later, so renaming SetTheListener breaks this silently; if
        // EnergyInfo.instance is still null then, no listener is added.
        Invoke("SetTheListener", 0.1f);
    }

    private void SetTheListener()
    {
        if (EnergyInfo.instance == null)
            return;
        // Which SetTheEnegryNum overload each event binds to follows from that event's parameter
        // type.
        EnergyInfo.instance.timerEvnet.AddListener(SetTheEnegryNum);
        EnergyInfo.instance.onFullEnergy.AddListener(SetTheEnegryNum);
    }

    /// <summary>
    /// 地图的建立：关卡按钮、蝴蝶锁、礼盒，然后是角色头像、剧情和新手指引
    /// </summary>
    private IEnumerator InitTheMap()
    {
        if (_isMapInit) yield break;
        _isMapInit = true;

        // Input stays blocked through the whole build, until startLeader runs at the end.
        CommonTools.CanNotPlayNow();

        //1，关卡按钮
        foreach (SelfLvlInfo level in FindAllOnMap<SelfLvlInfo>().Where(l => l.GetType() == typeof(SelfLvlInfo)))
        {
            // The exact type check leaves out subclasses of SelfLvlInfo; every plain level button
            // runs InitFirstStep before any button runs InitLVL.
            level.InitFirstStep();
        }
        // ToList takes a snapshot, so InitLVL may change LevelPlaceDictionary without breaking
        // this loop.
        foreach (SelfLvlInfo level in CommonTools.LevelPlaceDictionary.Values.ToList())
        {
            if (level != null && level.GetType() == typeof(SelfLvlInfo))
                level.InitLVL();
        }

        //2，蝴蝶锁（需要钥匙）
        foreach (LevelLockManager levelLock in FindAllOnMap<LevelLockManager>())
        {
            //预制体上的碰撞体
            if (levelLock.GetComponent<BoxCollider2D>() == null)
                levelLock.gameObject.AddComponent<BoxCollider2D>();
            // The collider is added first, so every lock has one when its init runs.
            levelLock.InitLevelLock();
        }

        //3，第一阶段的蝴蝶锁（不需要钥匙）
        foreach (LevelLockManagerForFirst levelLock in FindAllOnMap<LevelLockManagerForFirst>())
        {
            levelLock.InitLockForFirst();
        }

        //4，地图上的礼盒
        foreach (BoxOrigionOnMapManager box in FindAllOnMap<BoxOrigionOnMapManager>())
        {
            box.InitBox();
        }

        // One frame passes between building the map objects and moving the role icon.
        yield return null;

        //5，角色头像走到新开的关卡（第一次通关一个关卡之后，准备关卡和头像所在的关卡不同）
        bool isNewLevelOpened = CommonTools.GetThePrepareLastLevel() != CommonTools.GetTheLevelHadMovetoPrepareLastLevel();
        // With no role icon, isArrive starts true and the wait below is skipped.
        bool isArrive = RoleIconInMapManager.Instance == null;
        if (!isArrive)
        {
            RoleIconInMapManager.Instance.SetTheRoleInformation(CommonTools.GetTheCurrentChosenRoleIcon());
            RoleIconInMapManager.Instance.ShowAndHideTheFirstAddition();
            RoleIconInMapManager.Instance.Init(() => { isArrive = true; });
        }
        // The wait is capped at 3 s of scaled time; if the icon's callback never fires, the build
        // goes on anyway.
        float waitTime = 0;
        while (!isArrive && waitTime < 3f)
        {
            waitTime += Time.deltaTime;
            yield return null;
        }

        //6，满足条件的第一阶段的锁打开
        CommonTools.LockMapEvent.Invoke();

        //7，关卡里拿到的宝箱，回到地图时展示获得的东西（每个宝箱只展示一次）
        foreach (LvlInfo info in CSVDataInfo.LvlInfo.Where(l => CommonTools.LevelPlaceDictionary.ContainsKey(l.x)).ToList())
        {
            // Box types 0 and 1 for each level on this map; each show must report back before the
            // next starts, so rewards appear one at a time in LvlInfo order.
            for (int boxType = 0; boxType < 2; boxType++)
            {
                bool isShown = false;
                StartCoroutine(CommonTools.CanShowTheGetCollectionobjs(new BoxInformation(info), boxType, () => { isShown = true; }));
                while (!isShown) yield return null;
            }
        }

        //8，刚通关的关卡的剧情，然后新手指引，最后可以操作
        string lastLevel = GameManager.Instance != null ? GameManager.Instance.CurLevelStr : string.Empty;
        // Ends the input block either through the tutorial switch, which receives
        // CanPlayEveryAction, or directly with CanPlayNow when there is no LevelManager.
        UnityAction startLeader = () =>
        {
            if (LevelManager.Instance != null)
                LevelManager.Instance.SwitchTheLevelToLeader(CommonTools.CanPlayEveryAction);
            else
                CommonTools.CanPlayNow();
        };
        // The story plays only if all of these hold: a level was last played, it is not an active
        // level, it is on this map, a new level was opened, and its info 0 is above 0; replaying
        // an old level leaves isNewLevelOpened false and goes straight to startLeader.
        if (!string.IsNullOrEmpty(lastLevel) && !ActiveLevelTools.IsTheLevelActive(lastLevel)
            && CommonTools.LevelPlaceDictionary.ContainsKey(lastLevel)
            && isNewLevelOpened
            && CommonTools.GetTheInfoOfLevel(lastLevel, 0) > 0)
        {
            StoryAnimationsOnUiManager.WhenCompleteTheLevelToNext(lastLevel, startLeader);
        }
        else
        {
            startLeader();
        }
    }

    /// <summary>
    /// 地图上的所有物体，包括被关闭的地图区域里面的
    /// </summary>
    private static List<T> FindAllOnMap<T>() where T : Component
    {
        // FindObjectsOfType finds only active objects; the children of AllLevelGameObject are
        // searched with inactive ones included, and Contains keeps each object once.
        var list = new List<T>(FindObjectsOfType<T>());
        if (LevelManager.Instance != null && LevelManager.Instance.AllLevelGameObject != null)
        {
            foreach (T t in LevelManager.Instance.AllLevelGameObject.GetComponentsInChildren<T>(true))
            {
                if (!list.Contains(t)) list.Add(t);
            }
        }
        return list;
    }
    #endregion

    #region 设置信息集区

    public void SetTheJewelNum()
    {
        CommonTools.SetTheTextString(_jewelText, CommonTools.Jewel);
    }

    public void ShowTheCupPurchse()
    {
        CommonTools.SetTheTextString(_cupText, CommonTools.Cup);
    }

    public void SetTheEnegryNum()
    {
        if (CommonTools.IsLifeForEver)
        {
            SetTheForeverLife(true);
            return;
        }
        CommonTools.SetTheTextString(_enegryText, CommonTools.Enegry, false);

        // With a maximum of 5, energy 5 is full: the button is disabled and the timer shows text
        // 232; at 4 the button works and the timer text is left to the timer event.
        bool isLife = CommonTools.Enegry >= CommonTools.MaxEnegryNumber;
        _enegryButton.interactable = isLife == false;

        if (isLife)
        {
            CommonTools.SetTheTextString(_enegryTimeText, CSVDataInfo.Language(232));
        }
    }

    public void SetTheEnegryNum([CanBeNull] string times)
    {
        CommonTools.SetTheTextString(_enegryTimeText, times);
    }

    public void SetTheForeverLife(bool state)
    {
        if (state)
        {
            // In forever mode the count is cleared instead of showing a number.
            _enegryText.text = null;
            _enegryButton.interactable = false;
            CommonTools.SetTheTextString(_enegryTimeText, CSVDataInfo.Language(232));
        }
        else
        {
            CommonTools.SetTheTextString(_enegryText, CommonTools.Enegry, false);
            // Uses the same full test as SetTheEnegryNum: the button works only below the maximum.
            _enegryButton.interactable = CommonTools.Enegry < CommonTools.MaxEnegryNumber;
        }
    }

    /// <summary>
    /// 有升级材料的时候，英雄按钮上显示提示
    /// </summary>
    public void ShowTheButtonOfLevelUp()
    {
        // The tip shows when the player holds any of the collection item keyed by the first entry
        // of CollectionForOthersInformation.
        int num = CommonTools.GetTheCollectionNumber(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo);
        // Re-parented on each call so the tip sits on whatever button holds the ButtonHero slot,
        // including one made by InitTheBottomButtons.
        _levelUpTipsGameObject.transform.SetParent(_listOfButtonOnBottom[ButtonHero].transform);
        _levelUpTipsGameObject.SetActive(num > 0);
    }

    /// <summary>
    /// 商店按钮的开放
    /// </summary>
    public void SetTheShopButtonState(bool isOpen)
    {
        // A closed shop button is both hidden and non-interactable.
        _listOfButtonOnBottom[ButtonShop].gameObject.SetActive(isOpen);
        _listOfButtonOnBottom[ButtonShop].interactable = isOpen;
    }

    /// <summary>
    /// 底部按钮的位置（新手指引的手指）
    /// </summary>
    public Vector3 GetButtonOnBottomPosVector3(int index)
    {
        // An index out of range gives Vector3.zero instead of throwing.
        if (index < 0 || index >= _listOfButtonOnBottom.Count)
            return Vector3.zero;
        return _listOfButtonOnBottom[index].transform.position;
    }

    #endregion

    #region 按钮集区

    /// <summary>
    /// 地图上有弹窗或者指引的时候，按钮不响应
    /// </summary>
    private static bool CanUseTheButton()
    {
        // Buttons respond when there is no LevelManager, when play is not blocked, or during the
        // tutorial (Isleader) even though play is blocked.
        return LevelManager.Instance == null || !LevelManager.Instance.CanNotPlayGameNow || LevelManager.Instance.Isleader;
    }

    public void ShowTheEnegryPurchse()
    {
        if (!CanUseTheButton()) return;
        CommonTools.ShowTheEnegryPurchaseUi();
    }

    public void ShowTheJewelPurchse()
    {
        if (!CanUseTheButton()) return;
        CommonTools.ShowTheJewelPurchase(CommonTools.CanPlayNow);
    }

    public void ShowTheShopPurchse()
    {
        if (!CanUseTheButton()) return;
        CommonTools.CanNotPlayNow();
        if (ShopManager.Instance == null)
        {
            // The shop is built from its prefab under the canvas at order 10 only when none
            // exists; later presses reuse it through Instance.
            var instantiate = ResourceManager.CreateAndSetTheUi<ShopManager>(CommonTools.GetTheCanvas().transform, "ShopManager", 10);
            instantiate.Init();
        }
        else
        {
            ShopManager.Instance.Init();
        }
    }

    public void ShowTheSetting()
    {
        if (!CanUseTheButton()) return;
        CommonTools.CanNotPlayNow();
        if (SettingUiWithRoleInfoManager.Instance == null)
        {
            var setting = ResourceManager.CreateAndSetTheUi<SettingUiWithRoleInfoManager>(CommonTools.GetTheCanvas().transform,
                "SettingUiWithRoleInfo_UIManagerGameObject", (int)SceneLvMenberOrderType.OrderForPurchesHaveContentsUi);
            setting.Init(CommonTools.CanPlayNow);
        }
        else
        {
            SettingUiWithRoleInfoManager.Instance.Init(CommonTools.CanPlayNow);
        }
    }

    public void ShowTheHeroes()
    {
        if (!CanUseTheButton()) return;
        CommonTools.CanNotPlayNow();
        // Opens the hero upgrade UI with argument 1 and no close callback.
        CommonTools.ShowTheUpgradeHeroUi(1, null);
    }

    public void ShowTheCollection()
    {
        if (!CanUseTheButton()) return;
        CommonTools.CanNotPlayNow();
        if (ShowTheCollectionTextureManager.Instance == null)
        {
            var collection = ResourceManager.CreateAndSetTheUi<ShowTheCollectionTextureManager>(CommonTools.GetTheCanvas().transform,
                "ShowTheCollectionTexture_UIManagerGameObject", (int)SceneLvMenberOrderType.OrderForPurchesHaveContentsUi);
            collection.Init(CommonTools.CanPlayNow);
        }
        else
        {
            ShowTheCollectionTextureManager.Instance.Init(CommonTools.CanPlayNow);
        }
    }

    public void ShowTheMission()
    {
        if (!CanUseTheButton()) return;
        CommonTools.HumanSound("s_moon_005");
        // The cup button at the top and the mission button at the bottom both lead to the Mission
        // scene.
        LoadingManager.LoadLevel("Mission");
    }

    /// <summary>
    /// 活动关卡的入口：向服务器取活动列表（configId 为 "AC_n" 的是活动关卡），然后进入活动场景
    /// </summary>
    public void ShowTheActivityLevel()
    {
        if (!CanUseTheButton()) return;
        // Both the success and the error callback hide this loading animation again.
        CommonTools.ShowTheLoadingAnimationOnly(true);
        ConnectServer.RequestAllActive(data =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            NetAllActiveInfo all = data as NetAllActiveInfo;
            // Keeps only entries whose configId starts with "AC_"; a null reply, a null list or
            // nothing left after filtering shows the not-open tip and stays on the map.
            List<NetActiveInfo> actives = all == null || all.actives == null
                ? new List<NetActiveInfo>()
                : all.actives.Where(a => a != null && a.configId != null && a.configId.StartsWith("AC_")).ToList();
            if (actives.Count == 0)
            {
                CommonTools.ShowTheTipsForThisActionIsNoOpenNow();
                return;
            }
            // The stored info holds only the filtered activities, and its count is narrowed to
            // short.
            ActiveLevelTools.ActiveInfo = new NetAllActiveInfo { activeNum = (short)actives.Count, actives = actives };
            PlayerDataUtil.LevelActiveNum = (short)actives.Count;
            LoadingManager.LoadLevel(SceneManager.ActivityLevel);
        }, code =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            CommonTools.ShowTheTipsForThisAction(379, null);
        }, 0);
    }

    /// <summary>
    /// 签到：先向服务器取签到信息
    /// </summary>
    public void ShowTheClockIn()
    {
        if (!CanUseTheButton()) return;
        // A user id of -1 means no account, and sign-in needs one; the friend button checks the
        // same.
        if (PlayerDataUtil.GetUserId() == -1)
        {
            CommonTools.ShowTheTipsForThisActionIsLoginOpen();
            return;
        }
        CommonTools.ShowTheLoadingAnimationOnly(true);
        ConnectServer.RoleCheckinUI(data =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            // A direct cast, unlike the "as" used for the activity replies.
            CommonTools.ShowTheClockInOnUi((NetCheckInInfo)data);
        }, code =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            CommonTools.ShowTheTipsForThisAction(379, null);
        }, MessageSend.SetCheckIn());
    }

    public void ShowTheFriend()
    {
        if (!CanUseTheButton()) return;
        if (PlayerDataUtil.GetUserId() == -1)
        {
            CommonTools.ShowTheTipsForThisActionIsLoginOpen();
            return;
        }
        CommonTools.CanNotPlayNow();
        if (FriendUIManager.instance == null)
        {
            var friend = ResourceManager.CreateAndSetTheUi<FriendUIManager>(CommonTools.GetTheCanvas().transform,
                "FriendUIManager", (int)SceneLvMenberOrderType.OrderForPurchesHaveContentsUi);
            friend.ShowUI(CommonTools.CanPlayNow);
        }
        else
        {
            FriendUIManager.instance.ShowUI(CommonTools.CanPlayNow);
        }
    }

    /// <summary>
    /// 限时礼包：向服务器取活动列表（configId 为礼包表 TimeShopMsg 的 id 的是礼包）
    /// </summary>
    public void ShowTheTimeShop()
    {
        if (!CanUseTheButton()) return;
        CommonTools.ShowTheLoadingAnimationOnly(true);
        ConnectServer.RequestAllActive(data =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            NetAllActiveInfo all = data as NetAllActiveInfo;
            int id;
            NetActiveInfo shop = all == null || all.actives == null
                ? null
                : all.actives.FirstOrDefault(a => a != null && int.TryParse(a.configId, out id));
            if (shop == null)
            {
                CommonTools.ShowTheTipsForThisActionIsNoOpenNow();
                return;
            }
            // Input is blocked only once a gift is found; the no-gift path shows its tip without
            // blocking.
            CommonTools.CanNotPlayNow();
            CommonTools.ShowTheTimeShopUi(shop, CommonTools.CanPlayNow);
        }, code =>
        {
            CommonTools.ShowTheLoadingAnimationOnly(false);
            CommonTools.ShowTheTipsForThisAction(379, null);
        }, 0);
    }
    #endregion
}
