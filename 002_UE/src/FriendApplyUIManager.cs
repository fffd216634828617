/*
 * Loads the pending requests from the server into _applyList. It then rebuilds the grid rows from
 * that list and enables the bulk buttons only when the list is non-empty. Ignore-all clears the
 * whole list after a positive ignore count. Accept-all sends only the count of applyType 1
 * requests and drops just the ids the server reports accepted. Errors and empty results are
 * reported through FriendUIManager's toast when that page exists.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友申请页：好友申请和解锁求助（类型 FriendApply），一键忽略、一键同意
/// </summary>
public class FriendApplyUIManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake, and cleared when that instance is destroyed.
    /// </summary>
    public static FriendApplyUIManager instance;

    [SerializeField] private Text _applyNumText;
    [SerializeField] private Button _ignoreAllButton;
    [SerializeField] private Button _acceptAllButton;
    [SerializeField] private GridLayoutGroup _gridLayoutGroup;

    private readonly List<NetFriendInfo> _applyList = new List<NetFriendInfo>();
    private Transform _itemPrefab;

    [UsedImplicitly]
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Init()
    {
        CommonTools.SetTheButtonListener(_ignoreAllButton, RequestIgnoreAll);
        CommonTools.SetTheButtonListener(_acceptAllButton, RequestAcceptAll);
        ConnectServer.BrowseFriendApplyList(data =>
        {
            NetApplyFriendList list = data as NetApplyFriendList;
            _applyList.Clear();
            if (list != null && list.friend != null)
            {
                // Takes at most friendNum entries and never reads past the array end, so a count
                // larger than the array is cut down.
                for (int i = 0; i < list.friendNum && i < list.friend.Length; i++)
                {
                    _applyList.Add(list.friend[i]);
                }
            }
            FillFriendListItem();
        }, code => { ShowToast("获取好友申请失败！"); },
            MessageSend.SetApplyFriendList(PlayerDataUtil.GetUserId(), 0, PlayerDataUtil.MaxFriendNum));
    }

    /// <summary>
    /// 按当前数据重新填充列表
    /// </summary>
    public void FillFriendListItem()
    {
        if (_itemPrefab == null)
        {
            // The row template is loaded once and reused on later fills.
            _itemPrefab = ResourceManager.CreateAndSetTheUi(null, "FriendListItem");
        }
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_gridLayoutGroup.transform, _itemPrefab, _applyList.Count);
        for (int i = 0; i < items.Count; i++)
        {
            // Rows are matched to _applyList by index, so this relies on AddChildrenInLayoutGroup
            // returning no more rows than the list holds.
            items[i].GetComponent<FriendListItemManager>().FillItemUI(_applyList[i], FriendListItemManager.FriendApply);
        }
        CommonTools.SetTheTextString(_applyNumText, _applyList.Count);
        _ignoreAllButton.interactable = _applyList.Count > 0;
        _acceptAllButton.interactable = _applyList.Count > 0;
    }

    public void RemoveListItem(NetFriendInfo info)
    {
        // Matches by reference, or by id, applyType and mapId together, so another entry from the
        // same id with a different type or map stays. It does not redraw; call FillFriendListItem
        // afterwards for the rows to match.
        _applyList.RemoveAll(f => f == info || (f.id == info.id && f.applyType == info.applyType && f.mapId == info.mapId));
    }

    private void RequestIgnoreAll()
    {
        ConnectServer.IgnoerAllRequest(data =>
        {
            NetIgnoreAllFriend result = data as NetIgnoreAllFriend;
            // A reply with no ignored entries counts as a failure and leaves the list untouched.
            if (result == null || result.ignoreNum <= 0)
            {
                ShowToast("忽略失败！");
                return;
            }
            _applyList.Clear();
            FillFriendListItem();
        }, code => { ShowToast("忽略失败！"); }, MessageSend.SetIgnoreAll(PlayerDataUtil.GetUserId()));
    }

    /// <summary>
    /// 一键同意好友申请（求助的申请要逐个同意）
    /// </summary>
    private void RequestAcceptAll()
    {
        int friendApplyNum = _applyList.FindAll(f => f.applyType == 1).Count;
        if (friendApplyNum == 0)
        {
            ShowToast("没有好友申请！");
            return;
        }
        ConnectServer.AgreeBatchRelation(data =>
        {
            NetAcceptAllFriend result = data as NetAcceptAllFriend;
            if (result == null || result.acceptNum <= 0)
            {
                ShowToast("好友已满或申请已失效！");
                return;
            }
            // A null acceptId becomes an empty list; requests whose id was not accepted stay
            // listed.
            List<long> ids = new List<long>(result.acceptId ?? new long[0]);
            _applyList.RemoveAll(f => f.applyType == 1 && ids.Contains(f.id));
            FillFriendListItem();
            if (FriendListUIManager.instance != null)
            {
                // Setting it to zero forces the friend list page to reload from the server on its
                // next Init, so newly accepted friends appear.
                FriendListUIManager.instance.lastLoadTime = 0;
            }
        }, code => { ShowToast("同意失败！"); },
            MessageSend.SetAcceptAll(PlayerDataUtil.GetUserId(), (short)friendApplyNum));
    }

    private static void ShowToast(string msg)
    {
        if (FriendUIManager.instance != null)
        {
            FriendUIManager.instance.ShowToast(msg);
        }
    }
}
