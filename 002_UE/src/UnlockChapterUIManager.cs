/*
 * Shows a dialog that asks friends for help with unlocking a chapter. ShowDialog stores a close
 * callback, sets the title, clears the message, binds the close button and opens the panel. Its
 * open callback, LoadTheFriends, asks the server for the friend list, and FillTheFriends builds
 * one row per friend in the grid. CloseDialog closes now or after a delay through a coroutine, and
 * CloseNow clears the stored callback and hands it to the close; UnlockNextUIManager passes its
 * RefreshTheHelper as that callback.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 请好友帮忙解锁章节的对话框：好友列表（求助行 FriendListItemManager.FriendHelper）和提示文字
/// </summary>
public class UnlockChapterUIManager : MonoBehaviour
{
    /// <summary>
    /// The first instance wins, and OnDestroy clears it only on that same object.
    /// </summary>
    public static UnlockChapterUIManager instance;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _dialogText;
    [SerializeField] private Button _closeButton;
    [SerializeField] private GridLayoutGroup _gridLayoutGroup;

    /// <summary>
    /// Row template, created on the first fill and reused for later fills.
    /// </summary>
    private Transform _itemPrefab;
    private UnityAction _closeAction;
    /// <summary>
    /// Reused list, cleared on each successful server reply before it is refilled.
    /// </summary>
    private readonly List<NetFriendInfo> _friendList = new List<NetFriendInfo>();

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

    /// <summary>
    /// 打开求助对话框
    /// </summary>
    public void ShowDialog([CanBeNull] UnityAction closeAction)
    {
        _closeAction = closeAction;
        CommonTools.SetTheTextString(_titleText, CSVDataInfo.Language(198));
        SetDialogText(string.Empty);
        // The lambda drops the optional delay argument, so the button closes at once.
        CommonTools.SetTheButtonListener(_closeButton, () => { CloseDialog(); });
        // LoadTheFriends is passed as the open callback, so the request is made through the open
        // of the panel.
        CommonTools.SetTheObjsActive(_myGameObject, true, LoadTheFriends);
    }

    /// <summary>
    /// 可以求助的好友
    /// </summary>
    private void LoadTheFriends()
    {
        ConnectServer.BrowseFriendList(data =>
        {
            NetFriendList list = data as NetFriendList;
            _friendList.Clear();
            if (list != null && list.friendList != null)
            {
                // Both bounds are checked. Example: num 5 with an array of 3 copies 3 friends.
                for (int i = 0; i < list.num && i < list.friendList.Length; i++)
                {
                    _friendList.Add(list.friendList[i]);
                }
            }
            // Called even for an empty list, so the empty-list message is still shown.
            FillTheFriends();
        }, code =>
        {
            // On failure, the list and the grid are left as they were; only the message changes.
            SetDialogText("获取好友失败！");
        }, MessageSend.SetFriendList(PlayerDataUtil.GetUserId(), 0, PlayerDataUtil.MaxFriendNum));
    }

    private void FillTheFriends()
    {
        if (_friendList.Count == 0)
        {
            // No return here, so the grid is still asked for zero rows.
            SetDialogText("还没有好友，快去添加好友吧！");
        }
        if (_itemPrefab == null)
        {
            _itemPrefab = ResourceManager.CreateAndSetTheUi(null, "FriendListItem");
        }
        // The loop runs over items.Count, and row i is filled with _friendList[i] in FriendHelper
        // mode.
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_gridLayoutGroup.transform, _itemPrefab, _friendList.Count);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].GetComponent<FriendListItemManager>().FillItemUI(_friendList[i], FriendListItemManager.FriendHelper);
        }
    }

    public void SetDialogText(string text)
    {
        CommonTools.SetTheTextString(_dialogText, text);
    }

    /// <summary>
    /// 关闭对话框；delay 秒之后关闭（显示失败的提示时）
    /// </summary>
    public void CloseDialog(int delay = 0)
    {
        // A coroutine cannot be started on an inactive object, so in that case the dialog closes
        // at once.
        if (delay > 0 && gameObject.activeInHierarchy)
        {
            StartCoroutine(CloseLater(delay));
            return;
        }
        CloseNow();
    }

    /// <summary>
    /// The delay is in whole seconds; for example, 2 waits two seconds before CloseNow.
    /// </summary>
    private IEnumerator CloseLater(int delay)
    {
        yield return new WaitForSeconds(delay);
        CloseNow();
    }

    private void CloseNow()
    {
        // A second close, such as the delayed one after a manual close, finds the panel inactive
        // and replays neither the close nor the callback.
        if (!_myGameObject.activeSelf)
        {
            return;
        }
        UnityAction action = _closeAction;
        // Cleared before closing, so a later close cannot run it again.
        _closeAction = null;
        CommonTools.SetTheObjsActive(_myGameObject, false, action);
    }
}
