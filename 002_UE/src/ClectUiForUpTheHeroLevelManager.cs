/*
 * Levels up one hero with level-up material, collection row 0. Init stores the hero and a close
 * action, binds the buttons, refreshes and shows the panel, then advances the guide. The up button
 * checks the level cap and the material count, spends MaterialForUpLevel pieces and saves a copy
 * of the hero one level higher. It then reloads the saved hero, refreshes, and opens the success
 * panel; confirming there calls CloseTheUi here, so the close action runs after the success panel.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 英雄升级界面：用升级材料（收集表第1项）把英雄升一级
/// </summary>
public class ClectUiForUpTheHeroLevelManager : PanelUiManagerBase<ClectUiForUpTheHeroLevelManager>
{
    /// <summary>
    /// 每升一级需要的材料
    /// </summary>
    public const int MaterialForUpLevel = 1;

    [SerializeField] private Image _roleIconImage;
    [SerializeField] private Image _levelImage;
    [SerializeField] private Image _nextLevelImage;
    [SerializeField] private Text _roleNameText;
    [SerializeField] private Text _materialNumText;
    [SerializeField] private Button _upButton;
    [SerializeField] private Button _backButton;

    private RoleInfo _roleInfo;
    private UnityAction _closeAction;

    private static string KeyForMaterial
    {
        // Read on each use from row 0 of the collection table.
        get { return CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo; }
    }

    public void Init(RoleInfo roleInfo, [CanBeNull] UnityAction closeAction)
    {
        _roleInfo = roleInfo;
        _closeAction = closeAction;
        CommonTools.SetTheButtonListener(_backButton, CloseTheUi);
        CommonTools.SetTheButtonListener(_upButton, UpTheHeroLevel);
        RefreshTheUi();
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
        //升级英雄的指引：手指指向升级按钮
        GuideUiManager.NextStep();
    }

    private void RefreshTheUi()
    {
        CommonTools.SetTheSpriteOfImage(_roleIconImage, ResourceManager.SpriteOfHero(_roleInfo.IconName));
        CommonTools.SetTheSpriteOfImage(_levelImage, ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevel(_roleInfo.lvl)));
        // At the cap the next-level image is hidden and the up button disabled.
        bool isMax = _roleInfo.lvl >= CommonTools.RoleMaxLevel;
        _nextLevelImage.gameObject.SetActive(!isMax);
        if (!isMax)
        {
            // The next level uses GetTheRoleLevelForUp, not the GetTheRoleLevel used for the
            // current sprite.
            CommonTools.SetTheSpriteOfImage(_nextLevelImage, ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevelForUp(_roleInfo.lvl + 1)));
        }
        CommonTools.SetTheTextString(_roleNameText, _roleInfo.chName);
        // Shows owned against needed, so 3 pieces read "3/1".
        CommonTools.SetTheTextString(_materialNumText, CommonTools.GetTheCollectionNumber(KeyForMaterial) + "/" + MaterialForUpLevel);
        _upButton.interactable = !isMax;
    }

    /// <summary>
    /// 升级：扣材料，保存英雄等级（上传 UpLvl），显示升级成功
    /// </summary>
    private void UpTheHeroLevel()
    {
        // Also stops a call at the cap when the button is somehow still clicked.
        if (_roleInfo.lvl >= CommonTools.RoleMaxLevel)
        {
            return;
        }
        // Too few pieces shows a tip and spends nothing.
        if (CommonTools.GetTheCollectionNumber(KeyForMaterial) < MaterialForUpLevel)
        {
            CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), "升级材料不足", CSVDataInfo.Language(35), string.Empty, null, null);
            return;
        }
        // The pieces are spent before the new level is saved.
        CommonTools.AddTheCollectionInNum(KeyForMaterial, -MaterialForUpLevel);
        // Only these five fields are copied into the saved record; a hero at lvl 2 is saved at lvl
        // 3.
        RoleInfo upRole = new RoleInfo
        {
            RoleId = _roleInfo.RoleId,
            chName = _roleInfo.chName,
            IconName = _roleInfo.IconName,
            roleName = _roleInfo.roleName,
            lvl = _roleInfo.lvl + 1,
        };
        CommonTools.SetAllRoleInformationHadGotten(upRole);
        DataEyeStatistics.UseTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[0].DescriptionIndex), MaterialForUpLevel, "英雄升级");
        CommonTools.HumanSound("s_moon_029");
        // Reloads the stored hero so the panel shows the saved record rather than the local copy.
        _roleInfo = CommonTools.GetRoleInfoOfHad(upRole.RoleId);
        RefreshTheUi();

        // The success panel is created once and reused; either way its confirm calls CloseTheUi
        // here.
        if (ClectUiForSuccessUpTheHeroLevelManager.Instance == null)
        {
            var success = ResourceManager.CreateAndSetTheUi<ClectUiForSuccessUpTheHeroLevelManager>(CommonTools.GetTheCanvas().transform,
                "ClectUiForSuccessUpTheHeroLevel_UIManagerGameObject", (int)SceneLvMenberOrderType.OrderForContinueGameUi);
            success.Init(_roleInfo, CloseTheUi);
        }
        else
        {
            ClectUiForSuccessUpTheHeroLevelManager.Instance.Init(_roleInfo, CloseTheUi);
        }
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            // The action is cleared before it runs, so it fires at most once for each Init.
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }

    /// <summary>
    /// 升级按钮的位置（新手指引的手指）
    /// </summary>
    public Vector3 PosVector3ForLeaderVector3()
    {
        return _upButton.transform.position;
    }
}
