/*
 * Shows one hero entry in a role-choice list. The type passed to Init decides both the drawing and
 * the click action: 0 sets the hero for the ready screen, 1 opens the level-up flow from the hero
 * collection, and 2 picks the hero icon used by the settings screen. Init stores the role and an
 * owned flag (level above zero), which OnPointerClick and the raycast filter read later. Unowned
 * heroes show a placeholder icon and no level badge.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class ItemOfRoleInformationForChose : MonoBehaviour, IPointerClickHandler,ICanvasRaycastFilter {
    [SerializeField] private Image
        iconImage;

    [SerializeField] private Text LevelText;
    [SerializeField] private Image levelImage;
    private RoleInfo _roleInfo;
    private bool _isUpLevelUse;
    private bool _isHadThisRole;//是否已经拥有了这个角色
    /// <summary>
    /// Handled values are 0, 1 and 2; with any other value Init draws nothing and clicks do
    /// nothing.
    /// </summary>
    private int _roleChoseType; //用于区分是不是为了准备界面的角色选择
    /// <summary>
    /// Inits the specified role information.
    /// </summary>
    /// <param name="roleInfo">Role information.</param>
    /// <param name="type">角色选择的用途类型</param>
    public void Init (RoleInfo roleInfo, int type = 0) {
        _roleChoseType = type;
        switch (_roleChoseType)
        {
            case 0:
            case 1:
                SetThisUiInfo(roleInfo);
                break;
            case 2:
                SetTheIconOfPlayerUiInfo(roleInfo);
                break;
        }
    }
    /// <summary>
    /// 设置这个帅哥Ui的信息
    /// </summary>
    /// <param name="roleInfo"></param>
    private void SetThisUiInfo(RoleInfo roleInfo)
    {
        //进行ui的显示
        //角色的图片显示
        _roleInfo = roleInfo;
        // Level 0 means the hero is not owned; this flag also gates clicks in modes 0 and 1 and
        // the raycast filter.
        _isHadThisRole = _roleInfo.lvl > 0;
        CommonTools.SetTheSpriteOfImage (iconImage, ResourceManager.SpriteOfHero (_isHadThisRole? roleInfo.IconName:CommonTools.CharaectIconOfNotHad));

        // The badge scale is reset before the early return, so a reused entry always starts from
        // the same badge size.
        levelImage.transform.localScale = CommonTools.RoleLevelScaleVector3;
        levelImage.gameObject.SetActive(_isHadThisRole);
        if (!_isHadThisRole)
        {
            return;
        }

        // The badge sprite name comes from GetTheRoleLevel, which maps the role's level to a name.
        CommonTools.SetTheSpriteOfImage(levelImage, ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevel(roleInfo.lvl)));
    }
    /// <summary>
    /// 设置这个角色的图片信息
    /// </summary>
    /// <param name="roleInfo"></param>
    private void SetTheIconOfPlayerUiInfo(RoleInfo roleInfo)
    {
        switch (roleInfo.IconName)
        {
            // The special "use last hero" entry shows its own icon with no badge and skips the
            // owned check.
            case CommonTools.CharaectIconOfUseLastHeroUsed:
                _roleInfo = roleInfo;
                levelImage.gameObject.SetActive(false);
                CommonTools.SetTheSpriteOfImage(iconImage, ResourceManager.SpriteOfHero(roleInfo.IconName));
                break;
            default:
                SetThisUiInfo(roleInfo);
                break;
        }
    }

    #region 设置点击事件相关的
    /// <summary>
    /// 设置点击事件相关的
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        switch (_roleChoseType)
        {
            // In modes 0 and 1, clicks on unowned heroes are ignored; mode 2 reacts for every
            // entry that passes the raycast filter.
            case 0:
                if (!_isHadThisRole) return;
                ReadyForFight();
                break;
            case 1:
                if (!_isHadThisRole) return;
                UpOrGetARole();
                break;
            case 2:
                SetInUiSetting();
                break;
        }
    }

    /// <summary>
    /// Readies for fight.在准备界面准备进入战斗时的操作
    /// </summary>
    private void ReadyForFight()
    {
        // The choice is stored first, then the ready screen is refreshed, and only then is the
        // chooser closed.
        CommonTools.SetTheCurrentChosenRoleInformation(_roleInfo);
        UiForReadyManager.Instance.SetTheHeroNow();
        ChoseTheRoleUiManager.Instance.CloseTheChoseUi();
    }
    /// <summary>Ups the or get a role.获取并升级时的操作 
    /// </summary>
    private void UpOrGetARole()
    {
        //为什么会写这种代码呢，因为升级的角色属于要显示的时候的所有的角色hero，并有个按钮来进行明一隐藏
        //所以这里在升级的时候也需要进行同样的流程

        //如果已经升级为5了则直接回到首页，其它的话显示额外的界面
        if (_roleInfo.lvl >= CommonTools.RoleMaxLevel)
        {
            // At RoleMaxLevel the hero cannot be raised, so the whole collection flow closes
            // instead of opening the level-up panel.
            ClectUiForShowAllHeroHadManager.Instance.InvokeCloseTheChoseUi();
            return;
        }
        // The hero list is hidden, not closed; the callback handed to the level-up panel shows it
        // again later.
        ClectUiForShowAllHeroHadManager.Instance.OnlyCloseThisUi();
        // The level-up panel is created under the canvas on first use and reused afterwards; both
        // branches pass the same callback.
        if (ClectUiForUpTheHeroLevelManager.Instance == null)
        {
            var mycanvas = CommonTools.GetTheCanvas();
            var upLevelUi =
                ResourceManager.CreateAndSetTheUi<ClectUiForUpTheHeroLevelManager>(mycanvas.transform,
                    "ClectUiForUpTheHeroLevel_UIManagerGameObject",
                    27);
            upLevelUi.Init(_roleInfo,delegate {
				ClectUiForShowAllHeroHadManager.Instance.OnlyShowThisUi();
            });
        }
        else
        {
            ClectUiForUpTheHeroLevelManager.Instance.Init(_roleInfo, delegate {
				ClectUiForShowAllHeroHadManager.Instance.OnlyShowThisUi();
            });
        }
    }

    private void SetInUiSetting()
    {

        // Choosing the "use last hero" entry sets the shared flag and stores the currently chosen
        // role, not this entry's role, as the icon source.
        CommonTools.IsTheIconUseTheLastHero = _roleInfo.IconName == CommonTools.CharaectIconOfUseLastHeroUsed;
        CommonTools.SetTheCurrentChosenRoleIcon(CommonTools.IsTheIconUseTheLastHero? CommonTools.GetTheCurrentChosenRoleInformation():_roleInfo);
        SettingUiWithRoleInfoManager.Instance.SetTheHeroNow();
        ChoseTheRoleUiManager.Instance.CloseTheChoseUi();
    }
    #endregion

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // The "use last hero" entry accepts hits even though it is never marked as owned.
        return _isHadThisRole|| _roleInfo.IconName == CommonTools.CharaectIconOfUseLastHeroUsed;
    }
}
