/*
 * A singleton role-selection panel. Init stores a type code, adds the caller's close callback to
 * CloseEvent, sets the title texts for that type and shows the panel, which then fills a grid with
 * one ItemOfRoleInformationForChose per role. For type 2, an extra entry built from the last used
 * hero icon comes first. Closing invokes CloseEvent and then removes all its listeners, so
 * callbacks do not carry over to the next Init.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 角色选择机器管理类
/// </summary>
public class ChoseTheRoleUiManager : MonoBehaviour
{
    /// <summary>
    /// 单例类
    /// </summary>
    public static ChoseTheRoleUiManager Instance;

    /// <summary>
    /// 角色选择界面的UI组件
    /// </summary>
    [SerializeField]
    private UiToolsForTabList _uitools;

    /// <summary>
    /// 关闭界面的事件
    /// </summary>
    public UnityEvent CloseEvent = new UnityEvent();

    private int _level;
    /// <summary>
    /// Types 0 and 1 share one pair of texts, while 2 uses another pair and adds the last-hero
    /// entry. Any other value leaves the texts as they were.
    /// </summary>
    private int _typeIndexForUi;

    

    #region 事件定义
    [UsedImplicitly]
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // The panel is hidden on load, so it only appears through Init.
        _uitools.MyGameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// 选择角色界面管理器的初始化
    /// </summary>
    /// <param name="action">UnityAction委托 </param> 关闭界面ed的时候调用
    /// <param name="type">类型代号 </param> 
    public void Init(UnityAction action = null,int type=0)
    {
        _typeIndexForUi = type;
        CommonTools.SetTheEventListener(CloseEvent, action);
        CommonTools.SetTheButtonListener(_uitools.BackButton, CloseTheChoseUi);
        switch (_typeIndexForUi)
        {
            case 0:
            case 1:
                CommonTools.SetTheTextString(_uitools.TipsNameText, CSVDataInfo.Language(73),20);
                CommonTools.SetTheTextString(_uitools.TaskDescriptionText, CSVDataInfo.Language(74),20);
                break;
            case 2:
                CommonTools.SetTheTextString(_uitools.TipsNameText, CSVDataInfo.Language(12), 20);
                CommonTools.SetTheTextString(_uitools.TaskDescriptionText, CSVDataInfo.Language(13), 20);
                break;
        }
        
        // SetTheInfoOfReadyUi is handed to ShowTheUi, so the role grid is built through that call
        // rather than here.
        _uitools.ShowTheUi(SetTheInfoOfReadyUi);
    }

    public void CloseTheChoseUi() 
    {
        _uitools.CloseTheUi(InvokeTheCloseEvent);
    }
    #region 私有设置参数
    /// <summary>
    /// 设置准备界面
    /// </summary>
    private void SetTheInfoOfReadyUi()
    {
        RefreshStars();
    }
    /// <summary>
    /// 设置界面角色显示
    /// 此元素不是做一个人物稀有度星星显示，而是一个角色的显示
    /// </summary>
    private void RefreshStars()
    {
        List<RoleInfo> list = new List<RoleInfo>();
        
        switch (_typeIndexForUi)
        {
            case 2:
                // This entry has only IconName set and sits at index 0, ahead of every role from
                // CommonTools.RoleList.
                RoleInfo mRoleInfo = new RoleInfo { IconName = CommonTools.CharaectIconOfUseLastHeroUsed };
                list.Add(mRoleInfo);
                break;
        }

        list.AddRange(CommonTools.RoleList);
        int listCount = list.Count;
        // The loop below reads trans[0] through trans[listCount - 1], so the returned list must
        // hold at least listCount transforms.
        List<Transform> trans = CommonTools.AddChildrenInLayoutGroup(_uitools.GridLayoutGroup.transform, ResourceManager.CreateAndSetTheUi(null, "ItemOfRoleInformationForChose"), listCount);

        for (int i = 0; i < listCount; i++)
        {
            var item = trans[i].GetComponent<ItemOfRoleInformationForChose>();
            // Every item receives the same type code along with its role.
            item.Init(list[i], _typeIndexForUi);
        }
    }
    /// <summary>
    /// 执行关闭事件
    /// </summary>
    private void InvokeTheCloseEvent() 
    {
        CloseEvent.Invoke();
        // Clearing the listeners after invoking keeps one Init's callback from firing again on a
        // later close.
        CloseEvent.RemoveAllListeners();
    }
    #endregion
}
