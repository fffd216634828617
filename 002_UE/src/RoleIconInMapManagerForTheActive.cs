/*
 * This drives the event-map avatar. StartTheActive places it, opens the locks and boxes already
 * earned, then either opens the lock in front of the next level or walks there. Locks and boxes
 * register themselves in the static LevelLock and BoxLock slots, which OnDestroy empties.
 * MoveTheNextLevel is the walk coroutine: it saves the new position, unlocks the level, and hands
 * off to the waiting lock and box. The map gift after the page's last level and the restoring of
 * input come last.
 */
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 活动地图上的角色头像：站在活动的当前关卡上，通关后开锁、开宝箱并走到下一个关卡
/// </summary>
public class RoleIconInMapManagerForTheActive : MonoBehaviour
{
    public static RoleIconInMapManagerForTheActive Instance;

    /// <summary>
    /// 当前页上等待打开的星星锁：[0] 挡在当前关卡和下一关之间的锁，[1] 其它可以打开的锁
    /// </summary>
    public static LevelLockRorOpenTheStarOfActive[] LevelLock = new LevelLockRorOpenTheStarOfActive[2];

    /// <summary>
    /// 当前关卡上还没有打开的宝箱
    /// </summary>
    public static BoxInActiveOnMapUiManager[] BoxLock = new BoxInActiveOnMapUiManager[1];

    /// <summary>
    /// 头像整体（切换地图时隐藏）
    /// </summary>
    [SerializeField] public GameObject _objGameObject;
    [SerializeField] private SpriteRenderer _roleIconRenderer;

    private static readonly Vector3 OffsetOnLevel = new Vector3(0f, 1f, 0f);

    private const float MoveTime = 0.6f;

    /// <summary>
    /// Set for the whole length of a walk; Init and MoveTheNextLevel do nothing while it is true.
    /// </summary>
    private bool _isMove;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        //头像图片在头像整体的下面，隐藏整体时一起隐藏
        if (_roleIconRenderer.transform.parent == transform)
        {
            _roleIconRenderer.transform.SetParent(_objGameObject.transform);
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
        // Static slots outlive the scene, so they are emptied here, or the next map would see
        // destroyed objects.
        LevelLock[0] = null;
        LevelLock[1] = null;
        BoxLock[0] = null;
    }

    /// <summary>
    /// 活动地图展示之后开始：头像就位，打开已经满足条件的锁和宝箱，走到新开的关卡
    /// </summary>
    public void StartTheActive()
    {
        SetTheRoleInformation();
        // This must run before placing, because it may save the new target level that the checks
        // below compare against.
        PrepareTheNextLevel();
        PlaceOnLevel(ActiveLevelTools.GetTheLevelHadMovetoPrepareLastLevel());

        //已经走过的关卡上的锁直接打开（挡在下一关前面的锁要等头像走过去，见下面的 3）
        if (LevelLock[1] != null && LevelLock[1] != LevelLock[0])
        {
            // Skipped when both slots hold the same lock, so that lock is opened only once, with
            // 3, further down.
            LevelLock[1].CheckCanOpen(1);
        }

        //通关后能拿的宝箱
        if (BoxLock[0] != null)
        {
            // The same call runs again after a walk in MoveTheNextLevel.
            BoxLock[0].OpenTheBoxAfterAnyLevel();
        }

        string prepareLevel = ActiveLevelTools.GetThePrepareLastLevel();
        // A new level with no blocking lock goes straight to Init and is walked to at once.
        if (prepareLevel != ActiveLevelTools.GetTheLevelHadMovetoPrepareLastLevel() && LevelLock[0] != null)
        {
            //下一关在锁的后面：先开锁，锁打开之后（WaitOpenLock 的 3）再走过去
            LevelLock[0].CheckCanOpen(3);
        }
        else
        {
            Init();
        }

        // Called right after the lock or walk has been started, not after it ends.
        GiveTheGiftAfterTheLastLevel();
        CanPlayNow();
    }

    /// <summary>
    /// 头像所在的关卡通关之后，同一张地图上的下一关就是要走去的关卡（最后一关之后的地图由地图的礼物打开）
    /// </summary>
    private static void PrepareTheNextLevel()
    {
        // When the last level played is cleared and its next level has the same y from
        // GetTheLevel, that next level becomes the target. Nothing is saved when the y differs or
        // when GetTheNextLevel returns the same name.
        string lastLevel = ActiveLevelTools.GetLastLevel();
        string nextLevel = ActiveLevelTools.GetTheNextLevel(lastLevel);
        if (CommonTools.GetTheInfoOfLevel(lastLevel) > 0 && nextLevel != lastLevel
            && CommonTools.GetTheLevel(nextLevel).y == CommonTools.GetTheLevel(lastLevel).y)
        {
            ActiveLevelTools.SetThePrepareLastLevel(nextLevel);
        }
    }

    /// <summary>
    /// 这张地图的最后一关通关之后：地图的通关动画，领取地图的礼物（GiftHadGetkey），然后打开下一张地图
    /// </summary>
    private void GiveTheGiftAfterTheLastLevel()
    {
        // The table is loaded on first need and kept in CSVDataInfo.
        if (CSVDataInfo.ActiveGiftAfterThrow == null)
        {
            CSVDataInfo.ActiveGiftAfterThrow = CSVReader.LoadCSV<ActiveGiftAfterThrowTheSmallMap>("mapInfo/ActiveGiftAfterThrowTheSmallMap");
        }
        // The gift belongs to the event's last level. A missing table row, an uncleared level, or
        // a gift key already at 1 ends the method here.
        string lastLevel = ActiveLevelTools.ActiveLevelNow(ActiveLevelTools.MaxActiveLevel);
        ActiveGiftAfterThrowTheSmallMap gift = CSVDataInfo.ActiveGiftAfterThrow.FirstOrDefault(item => item.GiftLevel == lastLevel);
        if (gift == null || CommonTools.GetTheInfoOfLevel(lastLevel) <= 0 || DataEncryption.Get(gift.GiftHadGetkey, 0) == 1)
        {
            return;
        }
        // Input stays off through the animation, the gift display and the box step, whose callback
        // turns it back on.
        CommonTools.CanNotPlayNow();
        UiForActivityLevelManage.Instance.PlayTheSuccessAnimation(CommonTools.GetTheLevel(lastLevel), () =>
        {
            StartCoroutine(CommonTools.ShowTheGetForBoxGift(gift.GiftHadGetkey, gift.GiftType, () =>
            {
                UiForActivityLevelManage.Instance.WhenBoxInActiveLevel(CanPlayNow);
            }, null));
        });
    }

    /// <summary>
    /// 头像重新就位；有新开的关卡就走过去
    /// </summary>
    public void Init()
    {
        string hadMoveLevel = ActiveLevelTools.GetTheLevelHadMovetoPrepareLastLevel();
        string prepareLevel = ActiveLevelTools.GetThePrepareLastLevel();
        // The avatar is first placed on the reached level, so any walk starts from there.
        PlaceOnLevel(hadMoveLevel);

        Transform to = GetTheLevelTransform(prepareLevel);
        // The avatar stays put when nothing is new, when the target has no button or is hidden, or
        // when a walk is already running.
        if (hadMoveLevel == prepareLevel || to == null || !to.gameObject.activeInHierarchy || _isMove)
        {
            return;
        }
        StartCoroutine(MoveTheNextLevel(prepareLevel));
    }

    /// <summary>
    /// 头像走到某个关卡
    /// </summary>
    public IEnumerator MoveTheNextLevel(string level)
    {
        Transform to = GetTheLevelTransform(level);
        // A missing button or a running walk ends the coroutine without moving.
        if (to == null || _isMove)
        {
            yield break;
        }
        _isMove = true;
        _objGameObject.SetActive(true);

        // The tween callback sets this flag, and the loop checks it every frame so the saving
        // below waits for arrival.
        bool isArrive = false;
        CommonTools.PlayTheParticl(transform, CommonTools.EffectNameBeforeLevelMoveToButton);
        DoTweenAnimationCtrl.MoveTargetToPos(transform, to.position + OffsetOnLevel, MoveTime, DG.Tweening.Ease.Linear, () => { isArrive = true; });
        while (!isArrive)
        {
            yield return null;
        }

        // All three saved names become the reached level, so a later Init sees nothing new.
        ActiveLevelTools.SetTheLevelHadMovetoPrepareLastLevel(level);
        ActiveLevelTools.SetThePrepareLastLevel(level);
        ActiveLevelTools.SetTheLastLevel(level);
        //走到的关卡打开：这一行的关卡能到达的最远的关卡（LevelInformationForActive 按它显示开放）
        DataEncryption.Set(ActiveLevelTools.GetKeyForHadUnlockedTheStar(level), (int)CommonTools.GetTheLevel(level).x);
        SelfLvlInfoForActive button = CommonTools.LevelPlaceDictionary[level] as SelfLvlInfoForActive;
        // Only an uncleared level has its button reset to the normal look.
        if (button != null && CommonTools.GetTheInfoOfLevel(level) <= 0)
        {
            button.LevelInfoForActive.SetTheNormalLevelButtonBack();
        }
        CommonTools.PlayTheParticl(to, CommonTools.EffectNameWhenLevelButtonFirstOpen);

        //刚打开的锁后面的关卡变成普通关卡
        if (LevelLock[0] != null)
        {
            LevelLock[0].ShowTheNormalLevel();
            // The slot is emptied so a later walk does not act on this lock again.
            LevelLock[0] = null;
        }
        //锁打开之后，等着这个锁的宝箱可以领取了
        if (BoxLock[0] != null)
        {
            BoxLock[0].OpenTheBoxAfterAnyLevel();
        }
        _isMove = false;
    }

    /// <summary>
    /// 头像的图片
    /// </summary>
    public void SetTheRoleInformation()
    {
        RoleInfo role = CommonTools.GetTheCurrentChosenRoleIcon();
        CommonTools.SetTheSpriteOfImage(_roleIconRenderer, ResourceManager.SpriteOfHero(role.IconName));
    }

    private void PlaceOnLevel(string level)
    {
        // Falls back to the event's first level when the saved name has no button, for example
        // when it is empty.
        Transform from = GetTheLevelTransform(level) ?? GetTheLevelTransform(ActiveLevelTools.ActiveFirstLevel());
        if (from == null)
        {
            return;
        }
        _objGameObject.SetActive(true);
        transform.position = from.position + OffsetOnLevel;
    }

    [CanBeNull]
    private static Transform GetTheLevelTransform(string level)
    {
        // Returns null for an empty, unknown or null-mapped name.
        if (string.IsNullOrEmpty(level) || !CommonTools.LevelPlaceDictionary.ContainsKey(level))
        {
            return null;
        }
        SelfLvlInfo info = CommonTools.LevelPlaceDictionary[level];
        return info != null ? info.transform : null;
    }

    /// <summary>
    /// 活动地图上的关卡可以点击
    /// </summary>
    private static void CanPlayNow()
    {
        // With a LevelManager present, one call restores every action; otherwise input and canvas
        // raycasts are switched back on separately.
        if (LevelManager.Instance != null)
        {
            CommonTools.CanPlayEveryAction();
        }
        else
        {
            CommonTools.CanPlayNow();
            CommonTools.SetTheCanvasRaycastEnable(true);
        }
    }
}
