/*
 * One panel serves two modes. The list Init fills the grid with one ItemOfRoleInformationForChose
 * per RoleInfo and shows the level-up material count; the bulletin Init hides both and shows only
 * a title and message. The back button fires CloseEvent and then removes its listeners.
 * OnlyCloseThisUi and OnlyShowThisUi hide and reshow the panel around the level-up panel without
 * firing CloseEvent; the reshow rebuilds the grid so new levels appear.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 所有英雄的界面（点击英雄进入升级界面）；
/// 用 "BulletinUiManager" 预制体建立时是公告界面（标题和内容）。
/// </summary>
public class ClectUiForShowAllHeroHadManager : PanelUiManagerBase<ClectUiForShowAllHeroHadManager>
{
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Text _descriptionText;
    /// <summary>
    /// 升级材料的数量
    /// </summary>
    [SerializeField] private Text _materialNumText;
    [SerializeField] private Button _backButton;
    [SerializeField] private GridLayoutGroup _gridLayoutGroup;

    /// <summary>
    /// 关闭界面的事件
    /// </summary>
    public UnityEvent CloseEvent = new UnityEvent();

    /// <summary>
    /// Passed on to each hero item's Init; 1 is the level-up use.
    /// </summary>
    private int _typeIndexForUi;

    /// <summary>
    /// 英雄列表
    /// </summary>
    /// <param name="action">关闭的时候调用一次</param>
    /// <param name="type">ItemOfRoleInformationForChose 的类型，1 为升级</param>
    public void Init(UnityAction action, int type)
    {
        _typeIndexForUi = type;
        // Only list mode calls CanNotPlayNow; bulletin mode does not.
        CommonTools.CanNotPlayNow();
        // The action is attached to CloseEvent, which InvokeCloseTheChoseUi fires.
        CommonTools.SetTheEventListener(CloseEvent, action);
        CommonTools.SetTheButtonListener(_backButton, InvokeCloseTheChoseUi);
        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(73), 20);
        CommonTools.SetTheTextString(_descriptionText, CSVDataInfo.Language(74), 20);
        _gridLayoutGroup.gameObject.SetActive(true);
        _materialNumText.gameObject.SetActive(true);
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
        RefreshTheRoles();
        //升级英雄的指引：手指指向第一个英雄
        if (type == 1) GuideUiManager.NextStep();
    }

    /// <summary>
    /// 公告
    /// </summary>
    public void Init(string title, string msg, [CanBeNull] UnityAction action)
    {
        CommonTools.SetTheEventListener(CloseEvent, action);
        CommonTools.SetTheButtonListener(_backButton, InvokeCloseTheChoseUi);
        CommonTools.SetTheTextString(_tipsNameText, title, 20);
        CommonTools.SetTheTextString(_descriptionText, msg, 20);
        // Bulletin mode hides the grid and count; the list Init turns them back on, so a reused
        // panel can switch modes.
        _gridLayoutGroup.gameObject.SetActive(false);
        _materialNumText.gameObject.SetActive(false);
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
    }

    /// <summary>
    /// 英雄格子
    /// </summary>
    private void RefreshTheRoles()
    {
        // The count comes from row 0 of the collection table, the same key the level-up panel
        // spends.
        CommonTools.SetTheTextString(_materialNumText,
            CommonTools.GetTheCollectionNumber(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo));
        List<RoleInfo> list = CommonTools.RoleList;
        // Child i is bound to list[i], so this assumes no more children come back than the list
        // holds.
        List<Transform> trans = CommonTools.AddChildrenInLayoutGroup(_gridLayoutGroup.transform,
            ResourceManager.CreateAndSetTheUi(null, "ItemOfRoleInformationForChose"), list.Count);
        for (int i = 0; i < trans.Count; i++)
        {
            trans[i].GetComponent<ItemOfRoleInformationForChose>().Init(list[i], _typeIndexForUi);
        }
    }

    /// <summary>
    /// 第一个英雄的位置（新手指引的手指）
    /// </summary>
    public Vector3 FirstRoleVector3()
    {
        if (_gridLayoutGroup.transform.childCount > 0)
        {
            return _gridLayoutGroup.transform.GetChild(0).position;
        }
        // With no hero items yet, the grid's own position is used instead.
        return _gridLayoutGroup.transform.position;
    }

    /// <summary>
    /// 关闭并执行关闭事件
    /// </summary>
    public void InvokeCloseTheChoseUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            CloseEvent.Invoke();
            // Listeners are removed after they run, so each close fires them once and the next
            // Init must add them again.
            CloseEvent.RemoveAllListeners();
        });
    }

    /// <summary>
    /// 只是隐藏（打开升级界面的时候）
    /// </summary>
    public void OnlyCloseThisUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, null);
    }

    /// <summary>
    /// 升级界面关闭后重新显示，英雄等级已经变化
    /// </summary>
    public void OnlyShowThisUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
        // The grid is rebuilt because a hero's level may have changed while the panel was hidden.
        RefreshTheRoles();
    }
}
