/*
 * Runs the friends panel with three tabs: the friend list, friend requests, and an add-friend
 * page. ShowUI stores the close callback, binds every button, and activates the panel with
 * ShowTheFriendList as its callback. On the add-friend page, recommendations and ID search both
 * refill the shared _recommendList and _recommendType. FillTheRecommend then draws that list, and
 * "apply to all" sends requests to every id currently in it. ShowToast shows a message that a
 * coroutine hides after ToastTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 好友界面：三个页签（好友列表 FriendListUIManager、好友申请 FriendApplyUIManager、添加好友），
/// 添加好友页有推荐列表、按玩家ID查找和一键申请；ShowToast 显示短暂的提示。
/// </summary>
public class FriendUIManager : MonoBehaviour
{
    public static FriendUIManager instance;

    /// <summary>
    /// 提示显示的时间
    /// </summary>
    public const float ToastTime = 2f;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Button _backButton;

    #region 页签
    [SerializeField] private Button _friendListTabButton;
    [SerializeField] private Button _applyTabButton;
    [SerializeField] private Button _addFriendTabButton;
    [SerializeField] private FriendListUIManager _friendListUi;
    [SerializeField] private FriendApplyUIManager _friendApplyUi;
    [SerializeField] private GameObject _addFriendGameObject;
    #endregion

    #region 添加好友
    [SerializeField] private GridLayoutGroup _recommendGrid;
    [SerializeField] private Button _refreshRecommendButton;
    [SerializeField] private Button _applyAllButton;
    [SerializeField] private InputField _findInputField;
    [SerializeField] private Button _findButton;
    #endregion

    [SerializeField] private GameObject _toastGameObject;
    [SerializeField] private Text _toastText;

    private Transform _itemPrefab;
    private UnityAction _closeAction;
    private readonly List<NetFriendInfo> _recommendList = new List<NetFriendInfo>();
    private int _recommendType = FriendListItemManager.FriendRecommend;
    private Coroutine _toastCoroutine;

    [UsedImplicitly]
    private void Awake()
    {
        // Only the first instance to wake claims the static reference; a second copy leaves it
        // unchanged, and OnDestroy clears it only for the owner.
        if (instance == null)
        {
            instance = this;
        }
        _toastGameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void ShowUI([CanBeNull] UnityAction closeAction = null)
    {
        // Each ShowUI replaces the stored callback, so only the callback from the latest call can
        // run on close.
        _closeAction = closeAction;
        CommonTools.SetTheButtonListener(_backButton, CloseUI);
        CommonTools.SetTheButtonListener(_friendListTabButton, ShowTheFriendList);
        CommonTools.SetTheButtonListener(_applyTabButton, ShowTheApplyList);
        CommonTools.SetTheButtonListener(_addFriendTabButton, ShowTheAddFriend);
        CommonTools.SetTheButtonListener(_refreshRecommendButton, RequestRecommend);
        CommonTools.SetTheButtonListener(_applyAllButton, RequestApplyAll);
        CommonTools.SetTheButtonListener(_findButton, RequestFind);
        CommonTools.SetTheObjsActive(_myGameObject, true, ShowTheFriendList);
    }

    public void CloseUI()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            // The callback is copied and cleared before it runs, so it runs at most once, and a
            // ShowUI made inside it can store a new one.
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }

    #region 页签
    /// <summary>
    /// Index 0, 1 and 2 pick a tab; any other value hides all three.
    /// </summary>
    private void ShowTheTab(int index)
    {
        _friendListUi.gameObject.SetActive(index == 0);
        _friendApplyUi.gameObject.SetActive(index == 1);
        _addFriendGameObject.SetActive(index == 2);
    }

    public void ShowTheFriendList()
    {
        ShowTheTab(0);
        _friendListUi.Init();
    }

    public void ShowTheApplyList()
    {
        ShowTheTab(1);
        _friendApplyUi.Init();
    }

    public void ShowTheAddFriend()
    {
        ShowTheTab(2);
        // Opening this tab always fetches recommendations again, which replaces any earlier search
        // result in the grid.
        RequestRecommend();
    }
    #endregion

    #region 添加好友
    /// <summary>
    /// 推荐的好友
    /// </summary>
    private void RequestRecommend()
    {
        ConnectServer.RecommendFriend(data =>
        {
            NetFriendRecommendList list = data as NetFriendRecommendList;
            // The list is cleared before the reply is checked, so a null or empty reply leaves an
            // empty grid.
            _recommendList.Clear();
            if (list != null && list.recommendList != null)
            {
                _recommendList.AddRange(list.recommendList);
            }
            // The type is stored for FillTheRecommend, which passes it to every item it fills.
            _recommendType = FriendListItemManager.FriendRecommend;
            FillTheRecommend();
        }, code => { ShowToast("获取推荐好友失败！"); }, MessageSend.SetFriendRecommend(PlayerDataUtil.GetUserId()));
    }

    /// <summary>
    /// 按玩家ID查找
    /// </summary>
    private void RequestFind()
    {
        long targetId;
        // TryParse rejects empty, non-numeric or out-of-range text; for example, "12a" shows a
        // toast and sends no request.
        if (!long.TryParse(_findInputField.text, out targetId))
        {
            ShowToast("请输入玩家ID！");
            return;
        }
        ConnectServer.FindRoleByRoleName(data =>
        {
            NetFindFriendList list = data as NetFindFriendList;
            _recommendList.Clear();
            if (list != null && list.friend != null)
            {
                _recommendList.AddRange(list.friend);
            }
            // An empty result shows a toast but still calls FillTheRecommend, with a count of
            // zero.
            if (_recommendList.Count == 0)
            {
                ShowToast("没有找到这个玩家！");
            }
            _recommendType = FriendListItemManager.FriendFind;
            FillTheRecommend();
        }, code => { ShowToast("查找失败！"); }, MessageSend.SetFindFriend(targetId));
    }

    /// <summary>
    /// 向推荐的好友一键申请
    /// </summary>
    private void RequestApplyAll()
    {
        // The ids come from whatever the list holds now, either recommendations or the last search
        // result.
        List<long> ids = new List<long>();
        foreach (NetFriendInfo info in _recommendList)
        {
            ids.Add(info.id);
        }
        if (ids.Count == 0)
        {
            ShowToast("没有可以申请的好友！");
            return;
        }
        ConnectServer.ApplyBatchRelation(data =>
        {
            NetApplyAddFriends result = data as NetApplyAddFriends;
            // A null reply or an applyNum of zero or less counts as failure.
            if (result == null || result.applyNum <= 0)
            {
                ShowToast("申请失败！");
                return;
            }
            ShowToast("已经发送" + result.applyNum + "个好友申请");
            // After a successful batch, recommendations are fetched again, which also resets the
            // type to FriendRecommend.
            RequestRecommend();
        }, code => { ShowToast("申请失败！"); }, MessageSend.SetApplyFriends(PlayerDataUtil.GetUserId(), ids));
    }

    private void FillTheRecommend()
    {
        if (_itemPrefab == null)
        {
            // The item prefab is created on first use and then reused.
            _itemPrefab = ResourceManager.CreateAndSetTheUi(null, "FriendListItem");
        }
        // Index i pairs each child returned here with the list entry at the same position.
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_recommendGrid.transform, _itemPrefab, _recommendList.Count);
        for (int i = 0; i < items.Count; i++)
        {
            FriendListItemManager item = items[i].GetComponent<FriendListItemManager>();
            item.isAddFriend = false;
            item.FillItemUI(_recommendList[i], _recommendType);
        }
    }
    #endregion

    /// <summary>
    /// 短暂的提示
    /// </summary>
    public void ShowToast(string msg)
    {
        CommonTools.SetTheTextString(_toastText, msg);
        _toastGameObject.SetActive(true);
        // Moving the toast to the last sibling draws it above the other children.
        _toastGameObject.transform.SetAsLastSibling();
        if (_toastCoroutine != null)
        {
            // The older timer is stopped so it can't hide a newer message early; two toasts 1.5 s
            // apart leave the second one up for a full 2 s.
            StopCoroutine(_toastCoroutine);
        }
        // A coroutine can't start on an inactive object, so while the panel is inactive no hide
        // timer is started.
        if (gameObject.activeInHierarchy)
        {
            _toastCoroutine = StartCoroutine(HideTheToast());
        }
    }

    private IEnumerator HideTheToast()
    {
        yield return new WaitForSeconds(ToastTime);
        _toastGameObject.SetActive(false);
        // Clearing the handle means the next ShowToast doesn't try to stop a finished coroutine.
        _toastCoroutine = null;
    }
}
