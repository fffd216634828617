/*
 * This places the world-map avatar on the level it last reached. When a newer level has been
 * saved, Init tweens the avatar there, records the arrival and points the camera at it. Levels are
 * looked up by name in CommonTools.LevelPlaceDictionary, and _isMove stops a second walk from
 * starting while one runs. Taps reach On_SimpleTap through EasyTouch only while the object is
 * enabled.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 地图上的角色头像：站在当前要打的关卡上，通关后走到新开的关卡
/// </summary>
public class RoleIconInMapManager : MonoBehaviour
{
    public static RoleIconInMapManager Instance;

    /// <summary>
    /// 头像整体（移动时隐藏或显示）
    /// </summary>
    [SerializeField] public GameObject _objGameObject;
    [SerializeField] private SpriteRenderer _roleIconRenderer;
    /// <summary>
    /// 首充礼包的标记，点击打开宝石商店
    /// </summary>
    [SerializeField] private GameObject _firstAdditionGameObject;

    /// <summary>
    /// 头像在关卡按钮上方的偏移
    /// </summary>
    private static readonly Vector3 OffsetOnLevel = new Vector3(0f, 1f, 0f);

    private const float MoveTime = 0.6f;

    /// <summary>
    /// Set from the start of a walk until the tween's callback, and Init does not start another
    /// walk while it is true.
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
        // A BoxCollider2D is added when missing, so that taps can pick the marker.
        if (_firstAdditionGameObject.GetComponent<BoxCollider2D>() == null)
        {
            _firstAdditionGameObject.AddComponent<BoxCollider2D>();
        }
    }

    [UsedImplicitly]
    private void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    [UsedImplicitly]
    private void OnDisable()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        // Removing the handler a second time is harmless, since -= with a handler that is not
        // subscribed leaves the event unchanged.
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 头像的位置：已经走到的关卡；有新开的关卡（通关后保存的下一关）就走过去
    /// </summary>
    public void Init(UnityAction arriveAction = null)
    {
        // Two saved names are read: the level the avatar already stands on, and the level it
        // should go to next.
        string hadMoveLevel = CommonTools.GetTheLevelHadMovetoPrepareLastLevel();
        string prepareLevel = CommonTools.GetThePrepareLastLevel();

        Transform from = GetTheLevelTransform(hadMoveLevel);
        Transform to = GetTheLevelTransform(prepareLevel);

        _objGameObject.SetActive(true);
        if (from != null)
        {
            // The avatar starts on the old level so any walk begins from there; with no old
            // button, the position is left as it was.
            transform.position = from.position + OffsetOnLevel;
        }

        //没有新开的关卡，或者新关卡还在没有打开的地图区域里面
        if (hadMoveLevel == prepareLevel || to == null || !to.gameObject.activeInHierarchy || _isMove)
        {
            // With no old button but a target button, the avatar jumps straight to the target
            // instead of walking.
            if (from == null && to != null)
            {
                transform.position = to.position + OffsetOnLevel;
            }
            FollowTheRole();
            // The callback runs at once here, and on the walk path it runs on arrival, so callers
            // get it in both cases.
            if (arriveAction != null) arriveAction();
            return;
        }

        // The saved names change only inside the tween's callback, so until that runs, Init still
        // sees the target level as new.
        _isMove = true;
        CommonTools.PlayTheParticl(transform, CommonTools.EffectNameBeforeLevelMoveToButton);
        DoTweenAnimationCtrl.MoveTargetToPos(transform, to.position + OffsetOnLevel, MoveTime, DG.Tweening.Ease.Linear, () =>
        {
            _isMove = false;
            CommonTools.SetTheLevelHadMovetoPrepareLastLevel(prepareLevel);
            CommonTools.SetTheLastLevel(prepareLevel);
            CommonTools.PlayTheParticl(to, CommonTools.EffectNameWhenLevelButtonFirstOpen);
            FollowTheRole();
            if (arriveAction != null) arriveAction();
        });
    }

    /// <summary>
    /// 地图镜头跟随头像
    /// </summary>
    private void FollowTheRole()
    {
        if (CameraManager.Instance != null)
        {
            CameraManager.Instance.FollowMyTarget(transform, 5f);
        }
    }

    [CanBeNull]
    private static Transform GetTheLevelTransform(string level)
    {
        // Returns null when the name is empty, unknown, or maps to a null entry; callers read null
        // as "no button there".
        if (string.IsNullOrEmpty(level) || !CommonTools.LevelPlaceDictionary.ContainsKey(level))
        {
            return null;
        }
        SelfLvlInfo info = CommonTools.LevelPlaceDictionary[level];
        return info != null ? info.transform : null;
    }

    /// <summary>
    /// 设置头像的图片
    /// </summary>
    public void SetTheRoleInformation(RoleInfo roleInfo)
    {
        if (roleInfo == null) return;
        CommonTools.SetTheSpriteOfImage(_roleIconRenderer, ResourceManager.SpriteOfHero(roleInfo.IconName));
    }

    /// <summary>
    /// 首充之前显示首充的标记
    /// </summary>
    public void ShowAndHideTheFirstAddition()
    {
        // The marker shows only when IsFirstAddition is 0, and any other value hides it.
        _firstAdditionGameObject.SetActive(AdditionManager.IsFirstAddition == 0);
    }

    private void On_SimpleTap(Gesture gesture)
    {
        // Taps anywhere other than the marker are ignored.
        if (gesture.pickObject != _firstAdditionGameObject)
        {
            return;
        }
        if (LevelManager.Instance != null && LevelManager.Instance.CanNotPlayGameNow)
        {
            return;
        }
        // The jewel shop opens with CanPlayNow as its close action.
        CommonTools.ShowTheJewelPurchase(CommonTools.CanPlayNow);
    }
}
